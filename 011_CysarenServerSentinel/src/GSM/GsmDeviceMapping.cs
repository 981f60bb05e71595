/*
 * Maps GsmDevice for NHibernate as an eagerly loaded union subclass in table Device_GSM. ComPort,
 * Timeout and BaudRate are required, BaudRate is stored as its enum name, and Credit has no
 * not-null constraint.
 */
using Jam.Net;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.GSM
{
    public class GsmDeviceMapping : UnionSubclassMapping<GsmDevice>
    {
        #region Constructors

        public GsmDeviceMapping()
        {
            Lazy(false);
            Table("Device_GSM");
            Property(x => x.ComPort, o => o.NotNullable(true));
            Property(x => x.Timeout, o => o.NotNullable(true));
            Property(x => x.BaudRate, o => { o.Type<EnumStringType<BaudRates>>(); o.NotNullable(true); });
            Property(x => x.Credit);
        }

        #endregion
    }
}
