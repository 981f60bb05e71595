using System.ServiceModel;
using Jam.ServiceModel;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Contract of the impersonation helper process: it runs a program under the user it was
    /// started as and returns the program's output, error text and exit code.
    /// </summary>
    [ServiceContract, NetDataContractSerializer]
    public interface IImpersonationExecuteHelper
    {
        [OperationContract]
        ImpersonationExecuteResult Execute(string pApplication, string pArguments);
    }
}
