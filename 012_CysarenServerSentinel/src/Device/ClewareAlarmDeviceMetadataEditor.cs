using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using NHibernate;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Metadata editor class for the <see cref="ClewareAlarmDevice"/>.
    /// </summary>
    public class ClewareAlarmDeviceMetadataEditor : ClewareDeviceMetadata<ClewareAlarmDevice, AlarmDevice>
    {
        /// <summary>
        /// Create a instance of the <see cref="ClewareAlarmDeviceMetadataEditor"/>.
        /// </summary>
        /// <param name="pEditObject">The object to be edited.</param>
        public ClewareAlarmDeviceMetadataEditor(ClewareAlarmDevice pEditObject) : base(pEditObject) { }
    }
}
