using Cysaren.ServerSentinel.Cleware;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping for ClewareDeviceBase of ContactDevice objects.
    /// </summary>
    public class ClewareDeviceBaseOfContactDeviceMapping : ClewareDeviceBaseOfTDeviceMapping<ContactDevice>
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareDeviceBaseOfContactDeviceMapping"/> class.
        /// </summary>
        public ClewareDeviceBaseOfContactDeviceMapping() { }
    }
}
