using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB contact with a single input.
    /// </summary>
    [DataContract]
    public class ClewareContactDevice : ClewareDeviceBase<ContactDevice>, IClewareContactDevice
    {
        /// <summary>
        /// Reads whether the contact of the attached device is open or closed.
        /// </summary>
        public virtual ContactState ReadState()
        {
            return UsbDevice.ReadState();
        }
    }
}
