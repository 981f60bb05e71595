/*
 * Holds one event log record gathered by a WMI event log sensor as a data-contract object. Every
 * property is marked read-only and registered with the template engine under the sensor data
 * group. Setters for the text fields pass values through Truncate with fixed limits: 32 for
 * category, computer name and source name, and 512 for the message. Numeric, level and time values
 * are stored as given. The one-argument constructor links the record to its sensor through the
 * DataOrigin member of the base class.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.Serialization;
using Jam;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;
namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// A sensor data instance from a WMI event log sensor.
    /// </summary>
    [SentinelObject]
    [DataContract]
    public class WmiEventLogSensorData : WmiSensorDataBase
    {
        #region Constants
        /// <summary>
        /// Each constant holds the same text as the name of one of the properties below.
        /// </summary>
        private const string cEventCode = "EventCode";
        private const string cEventType = "EventType";
        private const string cEventIdentifier = "EventIdentifier";
        private const string cRecordNumber = "RecordNumber";
        private const string cTime = "Time";
        private const string cCategory = "Category";
        private const string cComputerName = "ComputerName";
        private const string cMessage = "Message";
        private const string cSourceName = "SourceName";
        #endregion Constants

        #region Members
        #region Category
        string aCategory;
        #endregion Category
        #region ComputerName
        string aComputerName;
        #endregion ComputerName
        #region EventCode
        int aEventCode;
        #endregion EventCode
        #region EventIdentifier
        /// <summary>
        /// Stored as long, unlike the event code and record number, which are int.
        /// </summary>
        long aEventIdentifier;
        #endregion EventIdentifier
        #region EventType
        /// <summary>
        /// Holds the level as the StandardEventLevel enumeration from
        /// System.Diagnostics.Eventing.Reader rather than as a raw number.
        /// </summary>
        StandardEventLevel aEventType;
        #endregion EventType
        #region Message
        string aMessage;
        #endregion Message
        #region RecordNumber
        int aRecordNumber;
        #endregion RecordNumber
        #region SourceName
        string aSourceName;
        #endregion SourceName
        #region Time
        /// <summary>
        /// Nullable, so a record can exist with no time set.
        /// </summary>
        DateTime? aTime;
        #endregion Time
        #endregion Members

        #region Properties
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "Category", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Category
        {
            get
            {
                return aCategory;
            }
            set
            {
                // The value goes through Truncate with a limit of 32 before it is stored, so the
                // getter can return something other than what was assigned.
                aCategory = value.Truncate(32);
            }
        }
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "ComputerName", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string ComputerName
        {
            get
            {
                return aComputerName;
            }
            set
            {
                // Same limit of 32 as the category, applied on every assignment.
                aComputerName = value.Truncate(32);
            }
        }
        /// <summary>
        /// Marked as an important property and validated with a minimum of 0; the event identifier
        /// and record number carry the same minimum but not the important mark.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [ImportantProperty()]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "EventCode", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int EventCode
        {
            get
            {
                return aEventCode;
            }
            set
            {
                // The setter stores any int as given; the minimum from the Validation attribute is
                // not checked in the setter itself.
                aEventCode = value;
            }
        }
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "EventIdentifier", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual long EventIdentifier
        {
            get
            {
                return aEventIdentifier;
            }
            set
            {
                aEventIdentifier = value;
            }
        }
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "EventType", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual StandardEventLevel EventType
        {
            get
            {
                return aEventType;
            }
            set
            {
                aEventType = value;
            }
        }
        /// <summary>
        /// Message is the second property marked important, next to EventCode.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [ImportantProperty()]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "Message", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Message
        {
            get
            {
                return aMessage;
            }
            set
            {
                // Message gets the largest limit, 512, against 32 for the other text fields.
                aMessage = value.Truncate(512);
            }
        }
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "RecordNumber", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual int RecordNumber
        {
            get
            {
                return aRecordNumber;
            }
            set
            {
                // No range check happens here either, despite the minimum of 0 declared above.
                aRecordNumber = value;
            }
        }
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "SourceName", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string SourceName
        {
            get
            {
                return aSourceName;
            }
            set
            {
                // Source name is capped at 32 like the category and computer name.
                aSourceName = value.Truncate(32);
            }
        }
        /// <summary>
        /// Time is the only property here with a Visibility attribute, set to Always.
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(WmiEventLogSensorData), "Time", "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Visibility(Cysaren.DataModel.Attributes.Visibility.Always)]
        public virtual DateTime? Time
        {
            get
            {
                return aTime;
            }
            set
            {
                // Null is accepted and stored, leaving the time unset.
                aTime = value;
            }
        }
        #endregion Properties

        #region i_WmiEventLogSensorData
        /// <summary>
        /// Leaves DataOrigin as the base class sets it, so this form links the record to no sensor.
        /// </summary>
        public WmiEventLogSensorData() { }
        public WmiEventLogSensorData(WmiEventLogSensor pSensor)
        {
            // Links the record to the sensor passed in; nothing here checks the argument, so a
            // null sensor is stored as given.
            this.DataOrigin = pSensor;
        }
        #endregion i_WmiEventLogSensorData
    }
}
