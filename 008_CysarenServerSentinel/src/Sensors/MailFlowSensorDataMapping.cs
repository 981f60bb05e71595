/*
 * Maps MailFlowSensorData for NHibernate as a union subclass and stores its EmailArrived property.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors {
    public class MailFlowSensorDataMapping : UnionSubclassMapping<MailFlowSensorData> {
        public MailFlowSensorDataMapping() {
            Property(x => x.EmailArrived);
        }
    }
}
