using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB signal light (red, yellow and green lamp).
    /// </summary>
    [DataContract]
    public class ClewareSignalLightDevice : ClewareDeviceBase<SignalLightDevice>
    {
        /// <summary>
        /// Gets or sets the lamps lit on the attached device.
        /// </summary>
        public virtual AmpelStates State
        {
            get { return UsbDevice.State; }
            set { UsbDevice.State = value; }
        }
    }
}
