/*
 * Defines the shared, data-contract-serialized snapshot of one Windows process: caption, command
 * line, CPU load, three memory figures, process and parent ids, priority and thread count. Each
 * property is a plain field-backed pair with no change notification, and in this class only
 * Caption alters its value on set. The attributes mark the values read-only for editing, publish
 * them as template-engine sources in the sensor-data group, attach display converters and declare
 * validation ranges. WmiProcessSensorData and WmiServiceSensorData both inherit it, and
 * WmiServiceSensor.Check fills a WmiServiceSensorData through these setters.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;
using Cysaren.Data;
using Cysaren.ServerSentinel.Converter;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public abstract class WmiProcessSensorDataBase : WmiSensorDataBase
    {
        #region Constants

        /// <summary>
        /// These strings are the names under which the template engine exposes each property, so
        /// editing one changes the name templates must use.
        /// </summary>
        private const string _CAPTION_NAME = "Caption";
        /// <summary>
        /// The published name for CommandLine differs from the property name, so templates refer to
        /// it as WmiProcessCommandLine.
        /// </summary>
        private const string _COMMAN_LINE_NAME = "WmiProcessCommandLine";
        
        private const string _PARENT_PROCESS_ID_NAME = "ParentProcessId";
        private const string _PRIORITY_NAME = "Priority";
        private const string _PROCESS_ID_NAME = "ProcessId";
        
        private const string _THREAD_COUNT_NAME = "ThreadCount";

        private const string _MEMORY_USAGE_BYTES_NAME = "MemoryUsageBytes";
        private const string _MEMORY_USAGE_VIRTUAL_BYTES_NAME = "MemoryUsageVirtualBytes";
        private const string _MEMORY_USAGE_PRIVATE_BYTES_NAME = "MemoryUsagePrivateBytes";
        
        private const string _CPU_LOAD_NAME = "CpuLoad";

        #endregion Constants

        #region Members

        /// <summary>
        /// Backing fields stay null or zero until a sensor check assigns them.
        /// </summary>
        private string _caption;        
        private string _commandLine;        
        private int _cpuLoad;
        private long _memoryUsageBytes;        
        private long _memoryUsageVirtualBytes;
        private long _memoryUsagePrivateBytes;
        
        private int _parentProcessId;
        private int _priority;
        private int _processId;
        
        private int _threadCount;

        #endregion Members

        #region Properties

        /// <summary>
        /// Caption and CommandLine use the TemplateEngineSource form without a type, while the
        /// other properties name WmiProcessSensorData as their source type even when inherited by
        /// WmiServiceSensorData.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(_CAPTION_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                // The stored caption is always what Truncate(255) returns, never the raw value.
                _caption = value.Truncate(255);
            }
        }

        /// <summary>
        /// Hidden by Visibility.None yet still a data member with a template source, so it is
        /// serialized and registered as a source.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(_COMMAN_LINE_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Visibility.None)]
        public virtual string CommandLine
        {
            get
            {
                return _commandLine;
            }
            set
            {
                // Stored as given, unlike Caption, so a long command line is not cut here.
                _commandLine = value;
            }
        }

        /// <summary>
        /// Validated to 0..100, displayed through TypeConverterPercentage and marked important with
        /// MemoryUsageBytes; WmiServiceSensor.Check sets it from QueryRawDataResult.CpuLoad.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _CPU_LOAD_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(TypeConverterPercentage))]
        [Validation(Minimum = "0", Maximum = "100")]
        public virtual int CpuLoad
        {
            get
            {
                return _cpuLoad;
            }
            set
            {
                // The setter does not clamp, so the 0..100 range lives only in the Validation
                // attribute.
                _cpuLoad = value;
            }
        }

        /// <summary>
        /// Byte counts are long so values above int's 2,147,483,647 limit fit; ByteUnitConverter
        /// formats them and Validation requires at least zero.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _MEMORY_USAGE_BYTES_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long MemoryUsageBytes
        {
            get
            {
                return _memoryUsageBytes;
            }
            set
            {
                _memoryUsageBytes = value;
            }
        }

        /// <summary>
        /// Same converter and zero minimum as MemoryUsageBytes, but not marked important.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _MEMORY_USAGE_VIRTUAL_BYTES_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long MemoryUsageVirtualBytes
        {
            get
            {
                return _memoryUsageVirtualBytes;
            }
            set
            {
                _memoryUsageVirtualBytes = value;
            }
        }
        
        /// <summary>
        /// WmiServiceSensor.Check sets this from QueryRawDataResult.PrivateBytes after the process
        /// query.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _MEMORY_USAGE_PRIVATE_BYTES_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long MemoryUsagePrivateBytes
        {
            get { 
                return _memoryUsagePrivateBytes;
            }
            set 
            {
                _memoryUsagePrivateBytes = value;
            }
        }

        /// <summary>
        /// Ids, priority and thread count are ints with a zero minimum in Validation only; the
        /// setters accept any value.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _PARENT_PROCESS_ID_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int ParentProcessId
        {
            get
            {
                return _parentProcessId;
            }
            set
            {
                _parentProcessId = value;
            }
        }
    
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _PRIORITY_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }
        
        /// <summary>
        /// WmiServiceSensor.Check fills this from the service's ProcessId and then reads it back to
        /// query the process.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _PROCESS_ID_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int ProcessId
        {
            get
            {
                return _processId;
            }
            set
            {
                _processId = value;
            }
        }

        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiProcessSensorData), _THREAD_COUNT_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int ThreadCount
        {
            get
            {
                return _threadCount;
            }
            set
            {
                _threadCount = value;
            }
        }
    
        #endregion

        #region Constructors && Destructors

        /// <summary>
        /// Protected because the class is abstract; it initializes nothing, so every field starts
        /// at its default.
        /// </summary>
        protected WmiProcessSensorDataBase()
        {
        }

        #endregion Constructors
    }
}
