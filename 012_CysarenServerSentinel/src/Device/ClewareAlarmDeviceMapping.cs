using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping for ClewareAlarmDevice.
    /// </summary>
    public class ClewareAlarmDeviceMapping : ClewareSubClassMapping<ClewareAlarmDevice>
    {
        /// <summary>
        /// Create a new instance of the <see cref="ClewareAlarmDeviceMapping"/>.
        /// </summary>
        public ClewareAlarmDeviceMapping() { }
    }
}
