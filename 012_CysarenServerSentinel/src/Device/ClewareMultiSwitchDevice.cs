using System.Runtime.Serialization;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A persistent Cleware USB switchable power socket with three sockets.
    /// </summary>
    [DataContract]
    public class ClewareMultiSwitchDevice : ClewareDeviceBase<MultiSwitchDevice>, IClewareSwitchDevice
    {
        /// <inheritdoc />
        public virtual void SwitchOff(SwitchId pSwitchId)
        {
            UsbDevice.SwitchOff(pSwitchId);
        }

        /// <inheritdoc />
        public virtual void SwitchOn(SwitchId pSwitchId)
        {
            UsbDevice.SwitchOn(pSwitchId);
        }

        /// <inheritdoc />
        public virtual SwitchState GetSwitchState(SwitchId pSwitchId)
        {
            return UsbDevice.GetSwitchState(pSwitchId);
        }
    }
}
