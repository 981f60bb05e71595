/*
 * Maps FileSystemSensorData as an NHibernate union subclass that adds two columns: the change
 * event and the path.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using System.IO;

    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;
    using NHibernate.Type;

    public class FileSystemSensorDataMapping : UnionSubclassMapping<FileSystemSensorData>
    {
        public FileSystemSensorDataMapping()
        {
            // EnumStringType stores the WatcherChangeTypes value as its name text rather than as a
            // number.
            this.Property(m => m.Event, p => p.Type<EnumStringType<WatcherChangeTypes>>());
            this.Property(m => m.Path);
        }
    }
}
