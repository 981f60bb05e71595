namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Defines the mapping information for the performance counter sensor data: the counter's value.
    /// </summary>
    public class PerformanceCounterSensorDataMapping : UnionSubclassMapping<PerformanceCounterSensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCounterSensorDataMapping"/> class.
        /// </summary>
        public PerformanceCounterSensorDataMapping()
        {
            this.Property(i => i.Result);
        }

        #endregion
    }
}
