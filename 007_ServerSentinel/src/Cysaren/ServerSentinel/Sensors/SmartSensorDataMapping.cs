/*
 * Tells NHibernate to persist SmartSensorData as a union subclass, limiting the code-generator
 * specification to 1024 characters.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class SmartSensorDataMapping : UnionSubclassMapping<SmartSensorData>
    {
        public SmartSensorDataMapping()
        {
            Property(x => x.CodeGeneratorSpecification, x => x.Length(1024));
            Property(x => x.ResultBytes);
        }
    }
}
