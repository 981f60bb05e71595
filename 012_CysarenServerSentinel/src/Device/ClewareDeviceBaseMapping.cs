using Cysaren.ServerSentinel.Devices;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping of the Cleware devices: one table for every Cleware device type, told apart by the
    /// DeviceType column (<see cref="ClewareDeviceBaseOfTDeviceMapping{TDevice}"/>,
    /// <see cref="ClewareSubClassMapping{TClewareDevice}"/>).
    /// </summary>
    public class ClewareDeviceBaseMapping : DeviceBaseMapping<ClewareDeviceBase>
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareDeviceBaseMapping"/>.
        /// </summary>
        public ClewareDeviceBaseMapping()
        {
            // Loaded eagerly, like the other devices, so a Cleware device is never a lazy proxy.
            Lazy(false);
            Table("ClewareDevice");
            Discriminator(pMapper => pMapper.Column("DeviceType"));
            Property(pObject => pObject.SerialNumber);
        }
    }
}
