/*
 * Maps WmiEventLogSensorData as an NHibernate union-subclass, with one column per event-log field.
 * Only the text fields set an explicit length, and the others keep the default types.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;
    using NHibernate.Mapping.ByCode.Conformist;

    public class WmiEventLogSensorDataMapping
        : UnionSubclassMapping<WmiEventLogSensorData>
    {
        public WmiEventLogSensorDataMapping()
        {
            // Category, ComputerName and SourceName are capped at 32 and Message at 512, so longer
            // values do not fit these columns.
            this.Property(x => x.Category, x => x.Length(32));
            this.Property(x => x.ComputerName, x => x.Length(32));
            this.Property(x => x.EventType);
            this.Property(x => x.EventCode);
            this.Property(x => x.EventIdentifier);
            this.Property(x => x.Message, x => x.Length(512));
            this.Property(x => x.RecordNumber);
            this.Property(x => x.SourceName, x => x.Length(32));
            this.Property(x => x.Time);
        }

    }
}
