/*
 * Extends the shared process snapshot with the state of a Windows service: display name, service
 * name, path, whether it is started, its start mode and its state. WmiServiceSensor.Check fills
 * these from the Win32_Service query and then some inherited process properties from the process
 * behind the service. All members are data-contract serialized; the two names are hidden from
 * views while path, started, start mode and state are published as template sources.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

using Cysaren.Data;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Converter;
using Cysaren.ServerSentinel.Management.CIMV2;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class WmiServiceSensorData : WmiProcessSensorDataBase
    {
        #region Constants

        /// <summary>
        /// Template-engine names for the four published service properties.
        /// </summary>
        private const string _PATH_NAME = "Path";
        private const string _STARTED_NAME = "Started";
        private const string _START_MODE_NAME = "StartMode";
        private const string _STATE_NAME = "State";

        #endregion Constants

        #region Members

        private string _path;
        private string _displayName;
        private string _name;
        private bool _started;
        private ServiceStartMode _startMode;
        private ServiceState _state;
        #endregion Members

        #region Properties

        /// <summary>
        /// Hidden from browsing and views but still serialized; Check copies the WMI DisplayName
        /// here.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        [ReadOnly(true)]
        [Visibility(Visibility.None)]
        public virtual string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        [ReadOnly(true)]
        [Visibility(Visibility.None)]
        public virtual string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }


        /// <summary>
        /// Holds the service's PathName from WMI, passed through Truncate(255) on set.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(_PATH_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Path
        {
            get
            {
                return _path;
            }
            set
            {
                _path = value.Truncate(255);
            }
        }

        /// <summary>
        /// Check returns ERROR without querying the process when this is false;
        /// BooleanToStringConverter handles its display.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(_STARTED_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(BooleanToStringConverter))]
        public virtual bool Started
        {
            get
            {
                return _started;
            }
            set
            {
                _started = value;
            }
        }

        /// <summary>
        /// Check fills this with Enum.Parse on the WMI text, so member names must match those
        /// strings exactly, including case.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(_START_MODE_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual ServiceStartMode StartMode
        {
            get
            {
                return _startMode;
            }
            set
            {
                _startMode = value;
            }
        }

        /// <summary>
        /// Assigned directly from the typed WMI State value and shown through
        /// EnumLocalizationConverter; it is the one property in this class marked important.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(_STATE_NAME, TemplateEngineResources.TemplateEngine_Group_SensorData)]
        [TemplateEngineToolStripIcon("book16")]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual Management.CIMV2.ServiceState State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        #endregion Properties
    }
}
