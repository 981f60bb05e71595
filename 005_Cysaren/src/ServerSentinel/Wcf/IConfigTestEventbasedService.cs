#region Using Directives

using Cysaren.DataModel.Interfaces;
using Jam.ServiceModel;
using System.ServiceModel;
#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>   Interface for configuration test eventbased service. </summary>
    [ ServiceContract( CallbackContract = typeof( IConfigTestCallback ), SessionMode = SessionMode.Required ), NetDataContractSerializer ]
    public interface IConfigTestEventbasedService : IHeartbeat {
        /// <summary>   Starts a test. </summary>
        ///
        /// <param name="pSensor">  The sensor. </param>
        [ OperationContract ]
        void StartTest( IEventbasedSensor pSensor );

        /// <summary>   Stops a test. </summary>
        [ OperationContract( IsInitiating = false, IsTerminating = true ) ]
        void StopTest();
    }
}
