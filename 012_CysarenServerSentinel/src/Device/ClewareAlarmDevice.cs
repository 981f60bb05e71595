using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB alarm.
    /// </summary>
    [DataContract]
    public class ClewareAlarmDevice : ClewareDeviceBase<AlarmDevice>
    {
        /// <summary>
        /// Starts the alarm of the attached device.
        /// </summary>
        public virtual void Start()
        {
            UsbDevice.Start();
        }
    }
}
