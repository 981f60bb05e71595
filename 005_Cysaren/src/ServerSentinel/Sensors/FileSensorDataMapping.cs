/*
 * Maps FileSensorData for NHibernate as a union subclass, so its rows live in a table of their own
 * that holds every mapped column, inherited ones included.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    public class FileSensorDataMapping : UnionSubclassMapping<FileSensorData>
    {
        public FileSensorDataMapping()
        {
            // Checksum gets an explicit column name instead of one taken from the property name.
            this.Property(m => m.Checksum, p => p.Column(pg.ihs(35144)));
            // Lazy loading leaves the raw bytes out of ordinary loads until the property is read.
            this.Property(m => m.ContentBytes, p => p.Lazy(true));
            this.Property(m => m.ContentNumeric);
            this.Property(m => m.Extension, p => p.Length(1024));
            // SizeSensorData, the unmapped base class, has its values stored here.
            this.Property(m => m.Size);
            this.Property(m => m.CreationTime);
            this.Property(m => m.LastAccess);
            this.Property(m => m.LastWrite);
        }
    }
}
