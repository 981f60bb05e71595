using System.Collections;
using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB IO16 device with sixteen contact inputs.
    /// </summary>
    [DataContract]
    public class ClewareIO16Device : ClewareDeviceBase<IO16Device>, IClewareContactDevice
    {
        /// <summary>
        /// Reads whether one contact of the attached device is open or closed.
        /// </summary>
        public virtual ContactState ReadState(ContactId pContactId)
        {
            return UsbDevice.ReadState(pContactId);
        }

        /// <summary>
        /// Reads all contacts of the attached device, one bit per contact (bit 0 is Contact0).
        /// </summary>
        public virtual BitArray ReadStates()
        {
            return UsbDevice.ReadStates();
        }
    }
}
