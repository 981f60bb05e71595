/*
 * Implements the agent-facing WCF contract: agents register or drop a callback channel, send
 * heartbeats, fetch sensors and actions by GUID, and publish sensor data. WCF creates a new
 * instance for every call and allows concurrent calls, so each instance takes the repositories
 * from the WatchConfig singleton in its constructor. AgentRepository identifies agents by the
 * caller's remote IP address, not by any value they send.
 */
using System;
using System.Linq.Expressions;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Service.Wcf
{
    [ServiceBehavior(
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerCall)]
    public class AgentMaster : IAgentMaster
    {
        private readonly ISensorRepository _sensorRepository;
        private readonly IActionRepository _actionRepository;

        public AgentMaster() {
            _sensorRepository =
                DataModel.Service.WatchConfig.Instance.SensorRepository;
            _actionRepository = 
                DataModel.Service.WatchConfig.Instance.ActionRepository;
        }

        public void Subscribe() {
            // Currently do nothing
        }

        public void UnSubscribe() {
            // Currently do nothing
        }

        public void RegisterCallback() {
            // Stores the current call's callback channel under the caller's IP address.
            AgentRepository.Instance.RegisterCallback(GetAddress(),
                OperationContext.Current.GetCallbackChannel<IAgent>());
        }

        public void UnregisterCallback() {
            AgentRepository.Instance.UnregisterCallback(GetAddress());
        }

        public void SendHeartbeat() {
            AgentRepository.Instance.UpdateHeartbeat(GetAddress());
        }

        /// <summary>
        /// Reads the remote endpoint property that WCF attaches to incoming messages. If no such
        /// property is present, the call fails with a FaultException, and IPAddress.Parse throws on
        /// an unparsable address string.
        /// </summary>
        private static IPAddress GetAddress() {
            var rmp = OperationContext.Current.IncomingMessageProperties;

            if (rmp[RemoteEndpointMessageProperty.Name] is
                RemoteEndpointMessageProperty longAddress) {
                return IPAddress.Parse(longAddress.Address);
            }

            throw new FaultException();
        }

        public Sensor GetSensor(Guid pGuid) {
            return _sensorRepository[pGuid];
        }

        public Action GetAction(Guid pGuid) {
            return _actionRepository[pGuid];
        }

        /// <summary>
        /// Hands the data straight to WatchConfig.OnSaveSensorData without processing it here.
        /// </summary>
        public void PublishSensorData(SensorData pSensorData) {
            DataModel.Service.WatchConfig.Instance
                     .OnSaveSensorData(pSensorData);
        }
    }
}
