/*
 * Describes WmiCpuSensorData in two ways: an NHibernate by-code mapping that stores its measured
 * values as columns, and a resource mapping that gives the type and its members display names and
 * descriptions. The two member lists differ. MemoryAvailablePercentage has texts but no column,
 * and InterruptsPerSecond has a column but no texts.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    using Jam.ResourceUtils;
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// As an NHibernate union-subclass, each concrete subclass is stored in its own table, and that
    /// table repeats the inherited columns.
    /// </summary>
    public class WmiCpuSensorDataMapping : UnionSubclassMapping<WmiCpuSensorData>
    {
        public WmiCpuSensorDataMapping()
        {
            // No customizer is passed, so each property gets the default column name and type
            // NHibernate infers from the member.
            this.Property(x => x.CpuUsagePercent);
            this.Property(x => x.DiskLoadPercent);
            this.Property(x => x.InterruptsPerSecond);
            this.Property(x => x.MemoryAvailable);
            this.Property(x => x.MemoryTotal);
        }
    }

    public class WmiCpuSensorDataResourceMapping
        : ResourceMapping<WmiCpuSensorData>
    {
        public WmiCpuSensorDataResourceMapping()
        {
            // These type-level texts describe the record as a whole, and each Member call below
            // adds the texts for one property.
            this.DisplayName = WmiCpuSensorDataResources.DisplayName;
            this.Description = WmiCpuSensorDataResources.Description;
            this.Member(x => x.CpuUsagePercent, x =>
            {
                x.DisplayName = WmiCpuSensorDataResources.CpuUsagePercent_DisplayName;
                x.Description = WmiCpuSensorDataResources.CpuUsagePercent_Description;
            });

            this.Member(x => x.DiskLoadPercent, x =>
            {
                x.DisplayName = WmiCpuSensorDataResources.DiskLoadPercent_DisplayName;
                x.Description = WmiCpuSensorDataResources.DiskLoadPercent_Description;
            });

            this.Member(x => x.MemoryAvailable, x =>
            {
                x.DisplayName = WmiCpuSensorDataResources.MemoryAvailable_DisplayName;
                x.Description = WmiCpuSensorDataResources.MemoryAvailable_Description;
            });

            // This property gets only display texts here; the persistence mapping above does not
            // store it.
            this.Member(x => x.MemoryAvailablePercentage, x =>
            {
                x.DisplayName = WmiCpuSensorDataResources.MemoryAvailablePercentage_DisplayName;
                x.Description = WmiCpuSensorDataResources.MemoryAvailablePercentage_Description;
            });

            this.Member(x => x.MemoryTotal, x =>
            {
                x.DisplayName = WmiCpuSensorDataResources.MemoryTotal_DisplayName;
                x.Description = WmiCpuSensorDataResources.MemoryTotal_Description;
            });
        }
    }
}
