using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Devices;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Base of the persistent Cleware USB devices that sensors and actions refer to. The device is
    /// named by the user and found on the USB bus by its serial number.
    /// </summary>
    [DataContract]
    public abstract class ClewareDeviceBase : DeviceBase, IClewareDevice
    {
        #region Fields

        private long? m_SerialNumber;

        #endregion

        #region Properties

        /// <summary>
        /// Serial number of the Cleware device; null until one is chosen.
        /// </summary>
        [DataMember]
        public virtual long? SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                if (m_SerialNumber == value) return;
                m_SerialNumber = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }

    /// <summary>
    /// A persistent Cleware device whose readings and commands go to the attached USB device of type
    /// <typeparamref name="TDevice"/> with the same serial number.
    /// </summary>
    /// <typeparam name="TDevice">The USB device type of <see cref="ClewareApi"/>.</typeparam>
    [DataContract]
    public abstract class ClewareDeviceBase<TDevice> : ClewareDeviceBase where TDevice : ClewareDevice
    {
        /// <summary>
        /// Gets the attached USB device with this serial number.
        /// </summary>
        /// <exception cref="ClewareException">No serial number is set, or no device of type
        /// <typeparamref name="TDevice"/> with it is attached.</exception>
        [Browsable(false)]
        protected virtual TDevice UsbDevice
        {
            get
            {
                if (!SerialNumber.HasValue)
                {
                    throw new ClewareException(Properties.Resources.WARNING_CLEWARE_API_DEVICE_NOT_FOUND.FormatString(SerialNumber));
                }

                return ClewareApi.Instance.GetDevice<TDevice>(SerialNumber.Value);
            }
        }
    }
}
