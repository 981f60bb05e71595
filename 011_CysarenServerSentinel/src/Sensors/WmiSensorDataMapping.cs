/*
 * Maps WmiSensorData as an NHibernate union subclass, storing ContentNumeric and storing Result as
 * a character large object so long text fits.
 */
using NHibernate;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiSensorDataMapping : UnionSubclassMapping<WmiSensorData>
    {
        public WmiSensorDataMapping() {
            Property(x => x.ContentNumeric);
            Property(x => x.Result, n => n.Type(NHibernateUtil.StringClob));
        }
    }
}
