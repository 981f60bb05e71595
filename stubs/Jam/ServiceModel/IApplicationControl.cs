// Stand-in for the maker's framework, Jam.ServiceModel.IApplicationControl.
using System.ServiceModel;

namespace Jam.ServiceModel
{
	/// <summary>
	/// A WCF contract through which the process hosting a <see cref="WCFServiceHost"/> endpoint is controlled.
	/// </summary>
	[ServiceContract]
	public interface IApplicationControl
	{
		/// <summary>
		/// Ends the hosting process.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void ShutdownApplication();
	}
}
