#region Using Directives

using System;
using System.ServiceModel;
using Cysaren.ServerSentinel.Sensors;

using Jam.ServiceModel;

#endregion

namespace Cysaren.ServerSentinel.Wcf {
    /// <summary>   Interface for agent master. </summary>
    [ ServiceContract( CallbackContract = typeof( IAgent ) ), NetDataContractSerializer ]
    public interface IAgentMaster {
        /// <summary>   Subscribes this agent. </summary>
        [ OperationContract ]
        void Subscribe();

        /// <summary>   Unsubscribes this <see cref="IAgent" />. </summary>
        [ OperationContract ]
        void UnSubscribe();

        /// <summary>   Registers the callback. </summary>
        [ OperationContract ]
        void RegisterCallback();

        /// <summary>   Unregisters the callback. </summary>
        [ OperationContract ]
        void UnregisterCallback();

        /// <summary>   Sends the heartbeat. </summary>
        [ OperationContract( IsOneWay = true ) ]
        void SendHeartbeat();

        /// <summary>   Gets a sensor. </summary>
        ///
        /// <param name="pGuid">    The sensor's GUID. </param>
        ///
        /// <returns>   The sensor <see cref="IAgent.ExecuteSensor(Guid, int)" />. </returns>
        [ OperationContract ]
        Sensor GetSensor( Guid pGuid );

        /// <summary>
        ///     Gets an action based on its GUID.
        /// </summary>
        ///
        /// <param name="pGuid">    The action's GUID. </param>
        ///
        /// <returns>   The action to execute. <see cref="IAgent.ExecuteAction(Guid, int)" /> </returns>
        [ OperationContract ]
        Actions.Action GetAction( Guid pGuid );

        /// <summary>   Publish sensor data for a sensor. </summary>
        ///
        /// <param name="pSensorData">  Information describing the sensor. </param>
        [ OperationContract ]
        void PublishSensorData( SensorData pSensorData );
    }
}
