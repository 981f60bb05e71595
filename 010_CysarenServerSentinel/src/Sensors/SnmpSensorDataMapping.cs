/*
 * Maps SnmpSensorData as an NHibernate union subclass with two persisted properties.
 */
using Cysaren.ServerSentinel.SNMP;
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class SnmpSensorDataMapping : UnionSubclassMapping<SnmpSensorData>
    {
        public SnmpSensorDataMapping()
        {
            // Caps the mapped column length at 1024.
            this.Property(m => m.CodeGeneratorSpecification, p => p.Length(1024));
            this.Property(m => m.ResultBytes);
        }
    }
}
