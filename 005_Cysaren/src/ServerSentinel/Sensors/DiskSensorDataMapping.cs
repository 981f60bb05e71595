namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Defines the mapping information for the disk sensor data.
    /// </summary>
    public class DiskSensorDataMapping : UnionSubclassMapping<DiskSensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DiskSensorDataMapping"/> class.
        /// </summary>
        public DiskSensorDataMapping()
        {
            // Only these four byte counts get columns. The derived percentage members mapped for
            // display elsewhere are not stored.
            this.Property(i => i.AvailableBytes);
            this.Property(i => i.FreeBytes);
            this.Property(i => i.TotalBytes);
            this.Property(i => i.UsedBytes);
        }

        #endregion
    }
}
