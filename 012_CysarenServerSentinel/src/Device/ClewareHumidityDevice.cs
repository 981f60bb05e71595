using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB humidity sensor, which also reads the temperature.
    /// </summary>
    [DataContract]
    public class ClewareHumidityDevice : ClewareDeviceBase<HumidityDevice>
    {
        /// <summary>
        /// Reads the relative humidity of the attached device in percent.
        /// </summary>
        public virtual double ReadHumidity()
        {
            return UsbDevice.ReadHumidity();
        }

        /// <summary>
        /// Reads the temperature of the attached device in degrees Celsius.
        /// </summary>
        public virtual double ReadTemperature()
        {
            return UsbDevice.ReadTemperature();
        }
    }
}
