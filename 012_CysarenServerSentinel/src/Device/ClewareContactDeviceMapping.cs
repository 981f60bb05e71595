using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping for ClewareContactDevice.
    /// </summary>
    public class ClewareContactDeviceMapping : ClewareSubClassMapping<ClewareContactDevice>
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareContactDeviceMapping"/>.
        /// </summary>
        public ClewareContactDeviceMapping() { }
    }
}
