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
        [ OperationContract ]
        void Publish( SensorData pSensorData );
    }
}
