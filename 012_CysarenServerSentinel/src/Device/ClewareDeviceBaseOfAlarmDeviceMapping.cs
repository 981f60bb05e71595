using Cysaren.ServerSentinel.Cleware;
using NHibernate.Mapping.Attributes;
using NHibernate.SqlTypes;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Mapping for ClewareDeviceBase of AlarmDevice objects.
    /// </summary>
    public class ClewareDeviceBaseOfAlarmDeviceMapping : ClewareDeviceBaseOfTDeviceMapping<AlarmDevice>
    {
        /// <summary>
        /// Create an instance of the <see cref="ClewareDeviceBaseOfAlarmDeviceMapping"/>
        /// </summary>
        public ClewareDeviceBaseOfAlarmDeviceMapping() { }
    }
}
