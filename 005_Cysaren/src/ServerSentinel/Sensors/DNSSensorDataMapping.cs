/*
 * Maps DNSSensorData for NHibernate as a union subclass, persisting the connection flag, the DNS
 * response code and the record text.
 */
using NHibernate;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Type;
using LumiSoft.Net.DNS;

namespace Cysaren.ServerSentinel.Sensors
{
    public class DnsSensorDataMapping : UnionSubclassMapping<DNSSensorData>
    {
        public DnsSensorDataMapping()
        {
            Property(i => i.ConnectionOk);
            Property(i => i.DnsResponseCode, o =>
            {
                // Stores the response code as its DNS_RCode member name rather than its number.
                o.Type<EnumStringType<DNS_RCode>>();
            });
            Property(i => i.Records, o =>
            {
                o.Length(3999);
            });
        }
    }
}
