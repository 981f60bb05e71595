#region Using Directives

using System.ServiceModel;
using Cysaren.ServerSentinel.Sensors;

using Jam.ServiceModel;

#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>   Callback interface for the event-based configuration test service. </summary>
    [ NetDataContractSerializer ]
    public interface IConfigTestCallback {
        /// <summary>   Publishes sensor data. </summary>
        ///
        /// <param name="pSensorData">  The sensor data. </param>
        // One-way: under Mono's WCF the service's callback channel waits for a reply on the session channel its
        // dispatcher reads, so the reply is lost there and the client's next call (StopTest) is taken for it.
        [ OperationContract( IsOneWay = true ) ]
        void Publish( SensorData pSensorData );
    }
}
