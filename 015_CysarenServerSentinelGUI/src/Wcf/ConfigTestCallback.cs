using System;
using System.ServiceModel;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// Receives the sensor data that the service publishes while an event-based sensor is tested and hands
    /// it to the given handler. Calls arrive on a thread-pool thread; the handler dispatches to its UI itself.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ConfigTestCallback : IConfigTestCallback
    {
        private readonly Action<SensorData> _Publish;

        public ConfigTestCallback(Action<SensorData> pPublish)
        {
            _Publish = pPublish ?? throw new ArgumentNullException(nameof(pPublish));
        }

        public void Publish(SensorData pSensorData)
        {
            _Publish(pSensorData);
        }
    }
}
