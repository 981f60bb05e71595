namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Defines the mapping information for the directory sensor data.
    /// </summary>
    public class DirectorySensorDataMapping : UnionSubclassMapping<DirectorySensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DirectorySensorDataMapping"/> class.
        /// </summary>
        public DirectorySensorDataMapping()
        {
            // Each mapped property becomes a column of this subclass's own table. Union-subclass
            // mapping repeats the base columns in that table, so no join is needed.
            this.Property(i => i.AllocatedSize);
            this.Property(i => i.DirectoryCount);
            this.Property(i => i.FileCount);
            // SizeSensorData, the unmapped base class, has its values stored here.
            this.Property(i => i.Size);
            this.Property(i => i.CreationTime);
            this.Property(i => i.LastAccess);
            this.Property(i => i.LastWrite);
        }

        #endregion
    }
}
