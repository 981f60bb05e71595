/*
 * Holds the values that WmiCpuSensor.Check samples: CPU and disk load as percentages, and
 * available and total memory in bytes. It also derives the available-memory percentage from those
 * two byte counts. Attributes mark which values are serialized, shown in the editor, validated
 * within ranges and offered to the template engine.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;
using Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    [SentinelSince(Version = "1.6.0.4")]
    [DataContract]
    public class WmiCpuSensorData : WmiSensorDataBase
    {
        /// <summary>
        /// String forms of the property names, kept next to the properties they name.
        /// </summary>
        private const string CpuUsagePercentName = "CpuUsagePercent";
        private const string DiskLoadPercentName = "DiskLoadPercent";
        private const string MemoryAvailableName = "MemoryAvailable";
        private const string MemoryAvailablePercentageName = "MemoryAvailablePercentage";
        private const string MemoryTotalName = "MemoryTotal";

        private int _interruptsPerSecond;
        private float _cpuUsagePercent;
        private float _diskLoadPercent;
        private long _memoryAvailable;
        private long _memoryTotal;

        /// <summary>
        /// Hidden from the editor and the browser, and validated as non-negative.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        [Visibility(Visibility.None)]
        [Validation(Minimum = "0")]
        public virtual int InterruptsPerSecond
        {
            get { return _interruptsPerSecond; }
            set { _interruptsPerSecond = value; }
        }

        /// <summary>
        /// WmiCpuSensor clamps this value at 0 from below, and validation expects it within 0 to
        /// 100.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [TemplateEngineSource(typeof(WmiCpuSensorData), "CpuUsagePercent", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [ReadOnly(true)]
        [TypeConverter( typeof( TypeConverterPercentage ) )]
        [Validation(Minimum = "0", Maximum = "100")]
        public virtual float CpuUsagePercent
        {
            get { return _cpuUsagePercent; }
            set { _cpuUsagePercent = value; }
        }

        /// <summary>
        /// WmiCpuSensor clamps this value at 100 from above, and it keeps its reset value when the
        /// disk timestamps do not advance.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiCpuSensorData), "DiskLoadPercent", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter( typeof( TypeConverterPercentage ) )]
        [Validation(Minimum="0", Maximum="100")]
        public virtual float DiskLoadPercent
        {
            get { return _diskLoadPercent; }
            set { _diskLoadPercent = value; }
        }

        /// <summary>
        /// Bytes of free physical memory, shown in byte units by ByteUnitConverter.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiCpuSensorData), "MemoryAvailable", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long MemoryAvailable
        {
            get { return _memoryAvailable; }
            set { _memoryAvailable = value; }
        }

        /// <summary>
        /// Has no setter and no DataMember, so it is not serialized and is recomputed on every
        /// read.
        /// </summary>
        [TemplateEngineSource(typeof(WmiCpuSensorData), "MemoryAvailablePercentage", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(TypeConverterPercentage))]
        [Validation(Minimum = "0", Maximum = "100")]
        public virtual double MemoryAvailablePercentage
        {
            get
            {
                // For example, 2 GiB available of 8 GiB total gives 25. With MemoryTotal at 0,
                // double division gives NaN or infinity instead of throwing.
                return 100.0 * ((double)MemoryAvailable / (double)MemoryTotal);
            }
        }

        /// <summary>
        /// Total physical memory in bytes, which is the denominator of MemoryAvailablePercentage.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiCpuSensorData), "MemoryTotal", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long MemoryTotal
        {
            get { return _memoryTotal; }
            set { _memoryTotal = value; }
        }
    }
}
