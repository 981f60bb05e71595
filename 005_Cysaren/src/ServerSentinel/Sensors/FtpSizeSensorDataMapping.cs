/*
 * Maps FTPSizeSensorData for NHibernate as a union subclass, so its rows are stored in a table of
 * their own that also carries the inherited columns.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace Cysaren.ServerSentinel.Sensors
{
    public class FtpSizeSensorDataMapping : UnionSubclassMapping<FTPSizeSensorData>
    {
        public FtpSizeSensorDataMapping()
        {
            // Lazy(true) leaves ContentBytes out of the entity's initial load; NHibernate fetches
            // it only when the property is first read.
            Property(x => x.ContentBytes, x => x.Lazy(true));
            Property(x => x.ContentNumeric);
            Property(x => x.DirectoryCount);
            Property(x => x.Extension, x => x.Length(1024));
            Property(x => x.FileCount);
            Property(x => x.LastModification);
            Property(x => x.Size);
        }
    }
}
