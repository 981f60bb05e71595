using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB temperature sensor.
    /// </summary>
    [DataContract]
    public class ClewareTemperatureDevice : ClewareDeviceBase<TemperatureDevice>
    {
        /// <summary>
        /// Reads the temperature of the attached device in degrees Celsius.
        /// </summary>
        public virtual double ReadTemperature()
        {
            return UsbDevice.ReadTemperature();
        }
    }
}
