/*
 * Maps SensorStatusInformation for NHibernate by code, with a generated Guid key, seven plain
 * columns and lazy loading turned off.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class SensorStatusInformationMapping : ClassMapping<SensorStatusInformation>
    {
        public SensorStatusInformationMapping()
        {
            // GuidComb generates the key at insert time, with a time-based part that keeps new
            // keys roughly ordered.
            Id(i => i.Guid, mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.GuidComb));
            Property(i => i.LastCheckTime);
            Property(i => i.LastErrorCheckTime);
            Property(i => i.StatusCountOk);
            Property(i => i.StatusCountWarning);
            Property(i => i.StatusCountError);
            Property(i => i.LastWarningCheckTime);
            Property(i => i.LastStatus);
            // With lazy loading off, loaded instances are the real class instead of proxies.
            Lazy(false);
        }
    }
}
