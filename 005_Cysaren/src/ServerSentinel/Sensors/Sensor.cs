/*
 * Defines the abstract base for monitored sensors, persisted through NHibernate as a joined
 * subclass of ExecutionTask and also serialized to XML and data contracts. Execute is skipped
 * while exclusion times apply; otherwise it clears SensorData, raises BeforeCheck, calls the
 * subclass's Check and copies its outcome into SensorData before handing off to SubExecute.
 * SubExecute raises AfterCheck, evaluates Rules through ProcessConditions to run their actions,
 * persists the data, sends status change notifications and updates StatusInformation. SensorData
 * is created lazily under SensorDataLock and may be released after a check, so event handlers must
 * read it during the cycle. CopyTo, CleanUp, ToString and ToHtml support duplicating and
 * displaying sensors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.AccessControl;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Time;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Logging;
using Cysaren.ServerSentinel.Notification;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.SensorControls;
using Jam.ResourceUtils;
using Jam.TemplateEngine;
using NHibernate;
using NHibernate.Collection.Observable;
using NHibernate.Exceptions;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Sensor columns live in their own table, joined to the ExecutionTask row through Task_Id;
    /// concrete sensors must supply CreateSensorData and may override Check, SuppressExecution,
    /// LifetimeOperation and the other virtual hooks to shape the check cycle.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(ExecutionTask))]
    [Key(1, Column = "Task_Id")]
    [SentinelObject]
    [DataContract]
    public abstract class Sensor : ExecutionTask, ITimestamped, INotifyPropertyChanged, IDescriptive, IValidateSettings,
                                   IHasParentGroup<SensorGroup>
    {
        #region static stuff

        #region Fields

        private static readonly ILog sLogger = LogManager.GetLogger(typeof(Sensor));

        #endregion

        #endregion

        #region Constants

        private const string cPropertyComment = "Comment";
        private const string cPropertyRules = "Rules";
        private const string cTemplateCategorySensor = "Sensor";
        private const string cPropertyShortSensor = "ShortSensor";
        private const string cPropertyCountCurrentStatus = "CountCurrentStatus";

        public const string cPropertyDescription = "Description";
        protected const string cPropertyInformation = "Information";
        public const string cPropertySensorData = "SensorData";
        public const string cPropertySensorHMTL = "SensorHTML";
        public const string cPropertyShortSensorHMTL = "ShortSensorHTML";
        public const string cPropertyDependsOnSensor = "DependsOnSensor";
        public const string cVariableSensorName = "Name";
        /// <summary>
        /// Prefix of a UNC host or path.
        /// </summary>
        public const string UNCPath = @"\\";
        private const string cPropertyPausedUntilUtc = "PausedUntilUtc";
        private const string cTemplateSensorInformations = "{0}";
        /// <summary>
        /// Filled with the sensor's Name, its Id and the local time at which IsWithinExclusionTimes
        /// found the sensor excluded.
        /// </summary>
        private const string cTemplateStatusWithinExclusionTime = "Sensor '{0}' ({1}) is within its exclusion times at {2}; the check is skipped.";
        private const string cExceptionFailedToIntializeSensor = "The sensor is already initialized.";

        #endregion
        #region Fields

        /// <summary>
        /// Kept in one field so that the Rules setter removes from an old list exactly the delegate
        /// it added to it.
        /// </summary>
        private readonly NotifyCollectionChangedEventHandler m_RulesCollectionChangedHandler;
        /// <summary>
        /// Started by BeforeCheck and stopped by AfterCheck through the handlers the constructor
        /// attaches; the elapsed milliseconds become SensorData.ResponseTime.
        /// </summary>
        private readonly Stopwatch m_LatencyTimer;
        /// <summary>
        /// Consulted only in SubExecute, and only when LifetimeOperation is EventCollector; while
        /// it is null no dependency check happens.
        /// </summary>
        private IDependsOnSensorCheck m_DependsOnSensorCheck;
        private IList<Condition> m_Rules;
        private ExclusionTimes m_ExclusionTimes;
        private byte[] m_Comment;
        private string m_Description;
        private SensorStatusInformation m_StatusInformation = new SensorStatusInformation();
        private bool m_IsCancelled;
        private DateTime m_Timestamp;
        private SensorGroup m_ParentGroup;
        private Guid? m_ParentGroupGuid;
        private Sensor m_DependsOnSensor;
        private Guid? m_DependsOnSensorGuid;
        private DateTime? m_LastCheckTime;
        private bool m_SettingsValidDeactivateTest;
        private SensorStatus? m_LastStatus;
        /// <summary>
        /// Created on first use by SensorDataLock; guards reads and writes of m_SensorData.
        /// </summary>
        private object m_SensorDataLock;
        private bool m_LifetimeInitialized;
        private int m_LifetimeCheckCount;
        private SensorData m_SensorData;
        private DateTime? m_PausedUntilUtc;
        private SensorState m_State;
        /// <summary>
        /// Marked DataMember on the field itself because Triggers has no setter; NHibernate also
        /// writes this field directly through its nosetter access strategy.
        /// </summary>
        [DataMember] private ICollection<TriggerBase> m_Triggers = new HashSet<TriggerBase>();

        #endregion

        /// <summary>
        /// A new sensor has no rules yet; its rules' changes are reported as changes of Rules, and
        /// each check's duration is measured as the response time of its data.
        /// </summary>
        protected Sensor()
        {
            m_RulesCollectionChangedHandler = OnRulesCollectionChanged;
            m_LatencyTimer = new Stopwatch();
            // Assigned through the property rather than the field so the collection-changed
            // handler gets attached and a Rules property change is raised.
            Rules = new ObservableCollection<Condition>();
            // These two handlers time every check: BeforeCheck restarts LatencyTimer, AfterCheck
            // stops it and records the result in SensorData.
            BeforeCheck += OnLatencyResetTimer;
            AfterCheck += OnLatencyTimerStop;
        }

        public abstract SensorData CreateSensorData();

        #region Implementation of ITimestamp

        #region Properties

        /// <summary>
        /// Subclasses set this; SubExecute asks it whether DependsOnSensor is OK before taking
        /// event-collector data.
        /// </summary>
        [XmlIgnore]
        protected IDependsOnSensorCheck DependsOnSensorCheck
        {
            get { return m_DependsOnSensorCheck; }
            set { m_DependsOnSensorCheck = value; }
        }

        /// <summary>
        /// Mapped as an ordered many-to-many list through MM_Sensor_Condition, with Order_Index
        /// keeping the rule order; ObservableListType lets loaded lists raise CollectionChanged,
        /// which the setter relies on.
        /// </summary>
        [DataMember]
        [List(
            0, Name = cPropertyRules, Table = "MM_Sensor_Condition",
            Lazy = CollectionLazy.Extra,
            Cascade = "save-update, replicate, delete-orphan",
            CollectionTypeType = typeof(ObservableListType<Condition>),
            Fetch = CollectionFetchMode.Subselect
            )]
        [Key(1, Column = "Id_Sensor")]
        [Index(2, Column = "Order_Index")]
        [ManyToMany(3, Column = "Id_Condition", ClassType = typeof(Condition), Lazy = RestrictedLaziness.Proxy)]
        [XmlIgnore]
        public virtual IList<Condition> Rules
        {
            get { return m_Rules; }
            set
            {
                // Assigning the same list again does nothing and raises no change notification.
                if (ReferenceEquals(m_Rules, value))
                    return;

                // Detaches from the old list first so its later changes no longer raise Rules
                // changes on this sensor.
                if (m_Rules != null)
                {
                    // Unregister the event handler
                    var lCollectionChangedResultObservableEnumerable = m_Rules as INotifyCollectionChanged;
                    if (lCollectionChangedResultObservableEnumerable != null)
                    {
                        lCollectionChangedResultObservableEnumerable.CollectionChanged -= m_RulesCollectionChangedHandler;
                    }
                }

                m_Rules = value;

                if (m_Rules != null)
                {
                    var lCollectionChangedResultObservableEnumerable = m_Rules as INotifyCollectionChanged;
                    if (lCollectionChangedResultObservableEnumerable != null)
                    {
                        // Register the event handler if the result enumerable supports it.
                        lCollectionChangedResultObservableEnumerable.CollectionChanged += m_RulesCollectionChangedHandler;
                    }
                    else
                    {
                        // A list without change notifications is still accepted, but edits inside
                        // it will not raise Rules property changes; only reassigning the property
                        // will.
                        sLogger.WarnFormat("The condition collection '{0}' doesn't inherit the INotifyCollectionChanged interface.",
                                       m_Rules);
                    }
                }

                // Raised for every new assignment, including null.
                OnPropertyChanged("Rules");
            }
        }

        /// <summary>
        /// Optional; when null, IsWithinExclusionTimes reports false and the default
        /// SuppressExecution never skips a check.
        /// </summary>
        [ManyToOne(0, Name = "ExclusionTimes", ClassType = typeof(ExclusionTimes), Cascade = "save-update, replicate")]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        public virtual ExclusionTimes ExclusionTimes
        {
            get { return m_ExclusionTimes; }
            set { m_ExclusionTimes = value; }
        }

        /// <summary>
        /// Raw storage for the comment text; CommentAsString converts it to and from UTF-16 and is
        /// the form written to XML.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        [ReadOnly(true)]
        [Property(Type = "BinaryBlob")]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual byte[] Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }
        [Property(Length = 255)]
        [Category("2 Sensor Properties")]
        [TemplateEngineSource(typeof(Sensor), cPropertyDescription, cTemplateCategorySensor)]
        public virtual string Description
        {
            get { return m_Description; }
            set
            {
                // Cut to 255 characters to fit the Length = 255 column mapping before the change
                // is announced.
                m_Description = value.Truncate(255);
                OnPropertyChanged(cPropertyDescription);
            }
        }

        /// <summary>
        /// Cascade all means saving or deleting the sensor also saves or deletes this object;
        /// SubExecute appends each check's status to it.
        /// </summary>
        [NHibernate.Mapping.Attributes.ManyToOne(Cascade = "all", Lazy = NHibernate.Mapping.Attributes.Laziness.Proxy)]
        [XmlIgnore]
        public virtual SensorStatusInformation StatusInformation
        {
            get { return m_StatusInformation; }
            set { m_StatusInformation = value; }
        }


        /// <summary>
        /// Read by ProcessConditions when not running as a service: when a rule matches and the
        /// flag is set, it is cleared and the run stops before that rule's actions execute.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsCancelled
        {
            get { return m_IsCancelled; }
            set { m_IsCancelled = value; }
        }

        [Property(Column = "ConsistencyTimeStamp")]
        [Browsable(false)]
        [XmlIgnore]
        public virtual DateTime Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        [ManyToOne(0, Name = "ParentGroup", Lazy = Laziness.Proxy, ClassType = typeof(SensorGroup))]
        [XmlIgnore]
        public virtual SensorGroup ParentGroup
        {
            get { return m_ParentGroup; }
            set
            {
                // Keeps ParentGroupGuid in step, since the Guid, not the group object, is what XML
                // and data-contract serialization write.
                m_ParentGroup = value;
                ParentGroupGuid = value == null ? (Guid?)null : value.Guid;
            }
        }

        /// <summary>
        /// Setting the Guid alone does not load or change ParentGroup; it holds the reference read
        /// from XML.
        /// </summary>
        [XmlElement("ParentGroup")]
        [DataMember]
        public virtual Guid? ParentGroupGuid
        {
            get { return m_ParentGroupGuid; }
            set { m_ParentGroupGuid = value; }
        }

        #endregion

        #endregion

        #region Properties

        [ManyToOne(0, Name = "DependsOnSensor", ClassType = typeof(Sensor), Lazy = Laziness.Proxy)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual Sensor DependsOnSensor
        {
            get { return m_DependsOnSensor; }
            set
            {
                // Assigning the same sensor again leaves the stored Guid and raises no change
                // notification.
                if (ReferenceEquals(m_DependsOnSensor, value))
                    return;

                // The stored Guid is dropped so that DependsOnSensorGuid falls back to the new
                // sensor's own Guid, or to null when the dependency is cleared.
                m_DependsOnSensorGuid = null;
                m_DependsOnSensor = value;

                OnPropertyChanged(cPropertyDependsOnSensor);
            }
        }

        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertyCountCurrentStatus, cTemplateCategorySensor)]
        public virtual int CountCurrentStatus
        {
            // Computed by a repository query on each read; nothing is cached.
            get { return SensorDataRepository.Instance.GetCurrentStatusCount(this); }
        }

        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensor, cTemplateCategorySensor)]
        public virtual string ShortSensor
        {
            get
            {
                // Builds one "DisplayName: value" line per property SensorHelper picks for this
                // sensor type, skipping properties whose formatted value is empty; e.g. a property
                // displayed as Host with value srv01 yields "Host: srv01" and a newline, and the
                // result is empty when no property has a value.
                var lSb = string.Empty;

                var lPropertyResults = SensorHelper.GetShortSensorProperties(GetType());

                foreach (var p in lPropertyResults)
                {
                    var lValue = TemplateEngineWrapper.GetFormattedValue(p, this).ToString();
                    if (String.IsNullOrEmpty(lValue))
                        continue;

                    var lLine = p.GetDisplayName() + ": " + lValue + Environment.NewLine;
                    lSb += lLine;
                }

                return lSb;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensorHMTL, false)]
        public virtual string ShortSensorHTML
        {
            get
            {
                // Same selection and skipping as ShortSensor, but each entry is wrapped in the
                // markup below; with no non-empty values the result is just the opening and
                // closing table tags.
                var lSb = string.Empty;
                lSb += "<table class=\"table\">";

                var lPropertyResults = SensorHelper.GetShortSensorProperties(GetType());

                foreach (var p in lPropertyResults)
                {
                    var lTd = "<Property BorderThickness=\"0\" VerticalAlignment=\"Top\">";
                    var lValue = TemplateEngineWrapper.GetFormattedValue(p, this).ToString();
                    if (String.IsNullOrEmpty(lValue))
                        continue;

                    var lLine = lTd + "<ColumnDefinition Width=\"5\" />" + p.GetDisplayName() + ": " + lValue + "</TableColumn>";
                    lSb += lLine + "<ColumnDefinition Width=\"5\" />";
                }

                lSb += "</table>";
                return lSb;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cTemplateCategorySensor, cTemplateCategorySensor)]
        public virtual string SensorString
        {
            // Reuses ToString, which lists every template-source property that passes the
            // Visibility.Always check.
            get { return ToString(); }
        }

        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertySensorHMTL, false)]
        public virtual string SensorStringHTML
        {
            get { return ToHtml(); }
        }

        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), "Trigger", cTemplateCategorySensor)]
        public virtual string TriggersString
        {
            get
            {
                // A fresh view model is made on each read so the description reflects the current
                // Triggers.
                var viewModel = new SensorTriggerConfigurationViewModel {Sensor = this};
                return viewModel.CreateDescription();
            }
        }

        [XmlElement(cPropertyDependsOnSensor)]
        [DataMember]
        public virtual Guid? DependsOnSensorGuid
        {
            get
            {
                // A Guid assigned directly, for example from XML, wins; only when none is stored
                // is the referenced sensor's Guid used, and null means no dependency either way.
                Guid? lResult = m_DependsOnSensorGuid;

                if ((lResult == null) && (DependsOnSensor != null))
                    lResult = DependsOnSensor.Guid;

                return lResult;
            }
            set { m_DependsOnSensorGuid = value; }
        }

        [XmlArray("Conditions")]
        public virtual Condition[] SerializableRules
        {
            get
            {
                // Copies Rules into an array in list order for XML serialization; changing the
                // array does not change Rules.
                var lResult = new Condition[Rules.Count];

                int i = 0;
                foreach (Condition c in Rules)
                    lResult[i++] = c;

                return lResult;
            }
            set
            {
                // A null array leaves the current Rules untouched, unlike TriggersSerializable,
                // which empties Triggers on null.
                if (value == null)
                    return;

                // A new observable list replaces the old one through the property, so the change
                // handler moves to it; each Add below then raises another Rules change.
                Rules = new ObservableCollection<Condition>();

                if (value != null)
                {
                    Condition[] lConditionsArray = value;
                    int lResult = 0;

                    while (lResult < lConditionsArray.Length)
                    {
                        Condition condition = lConditionsArray[lResult];

                        Rules.Add(condition);

                        ++lResult;
                    }
                }
            }
        }

        protected virtual bool SuppressExecution
        {
            // By default a check is skipped whenever the current local time falls in
            // ExclusionTimes; subclasses can override this to add or drop conditions.
            get { return IsWithinExclusionTimes(); }
        }

        public virtual string Target
        {
            get { return "None"; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual DateTime? LastCheckTime
        {
            get { return m_LastCheckTime; }
            set { m_LastCheckTime = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual bool SettingsValidDeactivateTest
        {
            get { return m_SettingsValidDeactivateTest; }
            set { m_SettingsValidDeactivateTest = value; }
        }

        [Browsable(false)]
        public virtual Stopwatch LatencyTimer
        {
            get { return m_LatencyTimer; }
        }

        protected virtual object SensorDataLock
        {
            get
            {
                // Created lazily on first use; every SensorData read and write takes this lock.
                if (m_SensorDataLock == null)
                {
                    m_SensorDataLock = new object();
                }

                return m_SensorDataLock;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual bool LifetimeInitialized
        {
            get { return m_LifetimeInitialized; }
            protected set { m_LifetimeInitialized = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual int LifetimeCheckCount
        {
            get { return m_LifetimeCheckCount; }
            protected set { m_LifetimeCheckCount = value; }
        }

        [Browsable(false)]
        [ReadOnly(true)]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertyComment, cTemplateCategorySensor)]
        [XmlElement(cPropertyComment)]
        public virtual string CommentAsString
        {
            get
            {
                byte[] lComment = Comment;

                if (lComment == null)
                    return null;

                // Comment holds UTF-16 little-endian bytes, two per character for common text, so
                // a 5-character comment takes 10 bytes; a null Comment reads as null.
                return Encoding.Unicode.GetString(lComment);
            }
            set { Comment = Encoding.Unicode.GetBytes(value); }
        }

        [Category("2 Sensor Properties")]
        [ReadOnly(true)]
        [TypeConverter(typeof(SensorDataUIConverter))]
        [XmlIgnore]
        public virtual SensorData SensorData
        {
            get
            {
                object lSensorDataLock = SensorDataLock;
                SensorData result;

                // Lazy creation happens inside the lock so concurrent readers get one shared
                // instance.
                lock (lSensorDataLock)
                {
                    if (m_SensorData == null)
                    {
                        // Assigned through the setter, which re-enters the same lock and raises
                        // PropertySensorDataChanged unless suppressed; DataOrigin is set only
                        // afterwards, so that suppression test sees whatever DataOrigin
                        // CreateSensorData gave the new object.
                        this.SensorData = CreateSensorData();
                        this.SensorData.DataOrigin = this;
                    }

                    result = m_SensorData;
                }

                return result;
            }
            set
            {
                lock (SensorDataLock)
                {
                    m_SensorData = value;
                }

                // The change event is skipped only when the data is a generated-interface type
                // whose origin asks to suppress property changes; otherwise every assignment, null
                // included, raises PropertySensorDataChanged, outside the lock.
                if ((m_SensorData is IGenerateSubClassInterface) &&
                    (m_SensorData.DataOrigin is IPerformCheckToCreateData) &&
                    ((m_SensorData.DataOrigin as IPerformCheckToCreateData).SupressPropertyChangedEvents))
                    return;

                SensorDataChangedResult();
            }
        }

        [Category("2 Sensor Properties")]
        [XmlIgnore]
        public virtual int TaskTimeout
        {
            get { return int.MaxValue; }
        }

        [Browsable(false)]
        protected virtual bool UseDefaultResponseTimeMechanism
        {
            // Subclasses return false to set SensorData.ResponseTime themselves; the latency
            // handlers then leave LatencyTimer alone.
            get { return true; }
        }

        [Browsable(false)]
        [XmlIgnore]
        [DefaultValue(LifetimeOperation.PullData)]
        public virtual LifetimeOperation LifetimeOperation
        {
            // PullData by default; sensors that return EventCollector take data passed to
            // SubExecute, are gated by DependsOnSensorCheck, and run no rule actions when not
            // running as a service.
            get { return LifetimeOperation.PullData; }
        }

        [Browsable(false)]
        public virtual SettingsStatus SettingsInvalid
        {
            get { return SettingsStatus.Valid; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public virtual IEnumerable<string> SettingsHints
        {
            get { return new string[0]; }
        }

        public virtual string Information
        {
            get
            {
                CultureInfo lCultureInfo = CultureInfo.CurrentCulture;
                string lFormat = cTemplateSensorInformations;
                // With the "{0}" template this is simply Description, or an empty string when
                // Description is null.
                var lFormatArgs = new object[] {Description ?? string.Empty};

                return string.Format(lCultureInfo, lFormat, lFormatArgs);
            }
        }

        [NHibernate.Mapping.Attributes.Property(TypeType = typeof(UtcDateTimeType))]
        [XmlIgnore]
        public virtual DateTime? PausedUntilUtc
        {
            get { return m_PausedUntilUtc; }
            set
            {
                // Null clears the pause; a value must have Kind Utc, so a DateTime.Now value or an
                // unspecified-kind value is rejected with an ArgumentException naming
                // PausedUntilUtc.
                if (value.HasValue)
                {
                    var lPausedDateTime = value.Value;

                    if (lPausedDateTime.Kind != DateTimeKind.Utc)
                        throw new ArgumentException(SensorResources.komk, cPropertyPausedUntilUtc);
                }

                m_PausedUntilUtc = value;
            }
        }

        /// <summary>
        /// Stored as the enum member's name rather than its number.
        /// </summary>
        [NHibernate.Mapping.Attributes.Property(NotNull = true, TypeType = typeof(EnumStringType<SensorState>))]
        [DataMember]
        public virtual SensorState State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// The nosetter access makes NHibernate read the property but write m_Triggers directly;
        /// each trigger is stored in the Trigger column through TriggerUserType.
        /// </summary>
        [NHibernate.Mapping.Attributes.Set(0, Table = "Sensor_Triggers", Lazy = CollectionLazy.Extra, Cascade = "all",
            Access = "nosetter.pascalcase-m-underscore")]
        [NHibernate.Mapping.Attributes.Key(1, Column = "SensorId")]
        [NHibernate.Mapping.Attributes.Element(2, TypeType = typeof(TriggerUserType))]
        [NHibernate.Mapping.Attributes.Column(3, Name = "`Trigger`")]
        [XmlIgnore]
        public virtual ICollection<TriggerBase> Triggers
        {
            get { return m_Triggers; }
        }

        [XmlArray("Triggers")]
        [XmlArrayItem(ElementName = "CronTrigger", Type = typeof(CronTrigger))]
        [XmlArrayItem(ElementName = "IntervalTrigger", Type = typeof(IntervalTrigger))]
        public virtual TriggerBase[] TriggersSerializable
        {
            // Snapshot for XML; the XmlArrayItem attributes map the CronTrigger and
            // IntervalTrigger element names to their trigger types.
            get { return Triggers.ToArray(); }
            set
            {
                // Clears first, so a null array leaves the sensor with no triggers.
                Triggers.Clear();
                if (value == null) return;
                Triggers.AddRange(value);
            }
        }

        #endregion

        #region Events

        public virtual event EventHandler BeforeCheck;

        protected virtual void OnBeforeCheck()
        {
            // Copying the delegate to a local keeps a handler removed on another thread between
            // the test and the call from causing a null reference, as in the other raisers below;
            // though declared as EventHandler, BeforeCheck handlers receive a CheckEventArgs.
            EventHandler lBeforeCheck = BeforeCheck;

            // If there are handlers registered, then go ahead and notify them
            if (null != lBeforeCheck)
                lBeforeCheck(this, new CheckEventArgs(this));
        }

        public virtual event EventHandler<CheckEventArgs> AfterCheck;

        protected virtual void OnAfterCheck(CheckEventArgs pEventArgs)
        {
            EventHandler<CheckEventArgs> lAfterCheck = AfterCheck;
            if (null != lAfterCheck) lAfterCheck(this, pEventArgs);
        }

        public virtual event EventHandler<CheckEventArgs> BeforePersist;

        protected virtual void OnBeforePersist(CheckEventArgs pEventArgs)
        {
            EventHandler<CheckEventArgs> lBeforePersist = BeforePersist;
            if (null != lBeforePersist) lBeforePersist(this, pEventArgs);
        }

        public virtual event EventHandler<CheckEventArgs> AfterPersistCheck;

        protected virtual void OnAfterPersistCheck(CheckEventArgs pEventArgs)
        {
            EventHandler<CheckEventArgs> lAfterPersistCheck = AfterPersistCheck;
            if (null != lAfterPersistCheck) lAfterPersistCheck(this, pEventArgs);
        }

        public virtual event EventHandler<ConditionEventArgs> BeforeCondition;

        protected virtual void OnBeforeCondition(ConditionEventArgs pConditionEventArgs)
        {
            EventHandler<ConditionEventArgs> lBeforeConditionResult = BeforeCondition;
            if (null != lBeforeConditionResult) lBeforeConditionResult(this, pConditionEventArgs);
        }

        public virtual event EventHandler<ConditionEventArgs> AfterCondition;

        protected virtual void OnAfterCondition(ConditionEventArgs pConditionEventArgs)
        {
            EventHandler<ConditionEventArgs> lAfterConditionResult = AfterCondition;
            if (null != lAfterConditionResult) lAfterConditionResult(this, pConditionEventArgs);
        }

        public virtual event EventHandler CreatedNewSensorData;

        private void CreatedNewSensorDataResult()
        {
            EventHandler lCreatedNewSensorData = CreatedNewSensorData;
            if (null != lCreatedNewSensorData) lCreatedNewSensorData(this, new EventArgs());
        }

        public virtual event EventHandler PropertySensorDataChanged;

        private void SensorDataChangedResult()
        {
            EventHandler lPropertySensorDataChanged = PropertySensorDataChanged;
            if (null != lPropertySensorDataChanged) lPropertySensorDataChanged(this, new EventArgs());
        }

        public virtual event EventHandler<SettingsChangedEventArgs> SettingsChanged;

        protected virtual void OnSettingsChanged()
        {
            EventHandler<SettingsChangedEventArgs> lSettingsChangedResult = SettingsChanged;
            if (null != lSettingsChangedResult) lSettingsChangedResult(this, new SettingsChangedEventArgs());
        }

        #endregion

        #region Methods

        #region Protected

        /// <summary>
        /// Any add, remove, move or replace inside Rules is reported as a change of the whole Rules
        /// property.
        /// </summary>
        protected virtual void OnRulesCollectionChanged(Object pSender, NotifyCollectionChangedEventArgs pArgs)
        {
            OnPropertyChanged("Rules");
        }

        #endregion

        #endregion

        #region implement methods

        /// <summary>
        /// Both branches produce a rule that matches whenever SensorData's Status is not OK:
        /// sensors whose type or a base carries SensorEditorAttribute get a criterion-based
        /// Condition, others a ConditionRelation comparing against the text "OK". Either way the
        /// description is filled with Name and the type name, and the configured default mail
        /// action is attached.
        /// </summary>
        public virtual Condition CreateDefaultCondition()
        {
            Condition lResult;

            if (GetType().IsAttributeDefined<SensorEditorAttribute>(true))
            {
                lResult = new Condition
                    {
                        Criterion = new BinaryCriterion(SensorData.cPropertyStatus, BinaryOperator.Inequality,
                            SensorStatus.OK)
                    };

                lResult.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription,
                                                    Name, GetType().Name);
            }
            else
            {
                var lBinaryResult = new ConditionRelation();

                lBinaryResult.PropertyName = SensorData.cPropertyStatus;
                lBinaryResult.Description = string.Format(CultureInfo.CurrentCulture,
                                                          Condition.DefaultConditionDescription, Name, GetType().Name);
                lBinaryResult.Operator = ConditionOperator.NOT_EQUAL;
                lBinaryResult.Value = SensorStatus.OK.ToString();

                lResult = lBinaryResult;
            }

            lResult.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);

            return lResult;
        }

        public virtual bool LifetimeInitialize()
        {
            if (LifetimeInitialized)
            {
                // A second call without LifetimeDestruct in between throws; a successful call
                // restarts LifetimeCheckCount at zero and returns true.
                throw new InvalidOperationException(cExceptionFailedToIntializeSensor);
            }

            LifetimeInitialized = true;
            LifetimeCheckCount = 0;

            return true;
        }

        /// <summary>
        /// Only clears the flag; LifetimeCheckCount keeps its value until the next
        /// LifetimeInitialize.
        /// </summary>
        public virtual void LifetimeDestruct()
        {
            LifetimeInitialized = false;
        }

        /// <summary>
        /// Empty hooks for subclasses that prepare and release editor state; the base does nothing.
        /// </summary>
        public virtual void EditorInitialize()
        {
        }

        public virtual void EditorDestruct()
        {
        }

        public virtual void ResetSensorData()
        {
            // Going through the setter raises PropertySensorDataChanged; the next read of
            // SensorData creates a fresh object via CreateSensorData.
            SensorData = null;
        }

        private void OnLatencyResetTimer(object pS, EventArgs pE)
        {
            if (UseDefaultResponseTimeMechanism)
            {
                // Reset then Start so each check's time starts from zero instead of adding to the
                // previous check.
                LatencyTimer.Reset();
                LatencyTimer.Start();
            }
        }

        private void OnLatencyTimerStop(object pS, CheckEventArgs pE)
        {
            if (UseDefaultResponseTimeMechanism)
            {
                LatencyTimer.Stop();
                // Reading SensorData here creates it if it was cleared, so ResponseTime lands on
                // whatever object SensorData holds after Check or after SubExecute assigned event
                // data.
                SensorData.ResponseTime = LatencyTimer.ElapsedMilliseconds;
            }

            // Set even when the default timing is off, so LastCheckTime follows the data's own
            // CheckTime after every check that reaches AfterCheck.
            LastCheckTime = SensorData.CheckTime;
        }
        #region implement IHasRemoved

        #region Implementation of IHasRemoved

        /// <summary>
        /// Tells each IStatusAction attached to any rule that this sensor is going away; an action
        /// attached to several rules is told once per rule.
        /// </summary>
        public override void BeforeRemoved()
        {
            IStatusAction lAction = null;

            foreach (Condition lCondition in Rules)
            {
                foreach (Cysaren.ServerSentinel.Actions.Action lLocalAction in lCondition.AssociatedActions)
                {
                    lAction = lLocalAction as IStatusAction;
                    if (lAction != null)
                    {
                        lAction.SensorRemoved(this);
                        lAction = null;
                    }
                }
            }
        }

        #endregion

        #endregion
        #region Sensor data check

        /// <summary>
        /// SubExecute compares each new status with this value; null, as after CopyTo or on the
        /// first run, counts as a change and can trigger a status change notification.
        /// </summary>
        [XmlIgnore]
        public virtual SensorStatus? LastStatus
        {
            get { return m_LastStatus; }
            set { m_LastStatus = value; }
        }

        protected bool DetermineLastCheckTimeAndStatus()
        {
            // Without a session factory, or when not running as the service, nothing is read and
            // the method returns false.
            if (WatchConfig.Instance.SessionFactory == null)
                return false;

            if (!WatchConfig.IsService)
                return false;

            // The shared SessionAccess lock is held for the whole life of the session.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    return DetermineLastCheckTimeAndStatus(lSession);
                }
            }
        }

        private bool DetermineLastCheckTimeAndStatus(ISession pSession)
        {
            SensorStatus? lResultStatus = null;
            bool lResult;
            // The initial DateTime.Now only seeds the ref argument; LastCheckTime and the status
            // change only when SensorHelper reports success.
            DateTime lResultLastCheckTime = DateTime.Now;

            if (SensorHelper.DetermineLastCheckTimeAndStatus(pSession, this, ref lResultLastCheckTime, ref lResultStatus))
            {
                LastCheckTime = lResultLastCheckTime;
                // Writes the field directly, the same value the LastStatus setter would store.
                m_LastStatus = lResultStatus;
                lResult = true;
            }
            else
            {
                lResult = false;
            }

            return lResult;
        }

        #endregion

        #region os stuff

        #region Helpers

        protected bool IsWithinExclusionTimes()
        {
            ExclusionTimes lExclusionTimes = ExclusionTimes;
            if (lExclusionTimes != null)
            {
                // Local time is used here, while PausedUntilUtc is kept in UTC.
                DateTime lCurrentTime = DateTime.Now;
                if (ExclusionTimes.IsWithinExcludedTime(lCurrentTime))
                {
                    sLogger.InfoFormat(cTemplateStatusWithinExclusionTime, Name, Id, lCurrentTime);

                    return true;
                }
            }

            return false;
        }

        #endregion
        #endregion

        #region IExecutable Members

        /// <summary>
        /// The base returns null, which Execute treats as no outcome, so SensorData keeps whatever
        /// values it was created with; subclasses override this to perform the real check.
        /// </summary>
        public virtual CheckResult Check()
        {
            return null;
        }

        public override void Execute()
        {
            // Runs a full check with actions performed directly, status information updated and
            // SensorData released afterwards.
            Execute(true, false, true);
        }

        public virtual void Execute(bool pPerformActionDirectly, bool pSkipStatusInformationUpdate = false,
                                    bool pResetSensorDataAfterCheck = true)
        {
            // Tested before anything else, so an excluded check raises no events, changes no data
            // and is not counted.
            if (SuppressExecution)
                return;

            // Clears the previous data so this check starts from a fresh object created on first
            // access.
            ResetSensorData();

            // Raising BeforeCheck restarts LatencyTimer through the handler attached in the
            // constructor.
            OnBeforeCheck();

            try
            {
                CheckResult lCheckResult = Check();

                if (lCheckResult != null)
                {
                    // Status, message and exception are copied only for a non-UNKNOWN result; e.g.
                    // a result of ERROR with message "timeout" sets StatusFlag to ERROR and
                    // ErrorMessage to "timeout".
                    if (lCheckResult.Status != SensorStatus.UNKNOWN)
                    {
                        this.SensorData.StatusFlag = lCheckResult.Status;
                        this.SensorData.ErrorMessage = lCheckResult.Message;
                        this.SensorData.Exception = lCheckResult.Exception;
                    }
                }

                // Counted only when Check returns without throwing.
                ++LifetimeCheckCount;
            }
            catch (SensorCheckException e)
            {
                // A SensorCheckException marks the check as WARNING and any other exception as
                // ERROR; in both cases the check is not counted, but SubExecute still runs so
                // rules, persistence and notifications see the failure.
                this.SensorData.Exception = e;
                this.SensorData.ErrorMessage = e.Message;
                this.SensorData.StatusFlag = SensorStatus.WARNING;
            }
            catch (Exception e)
            {
                sLogger.InfoFormat(SensorResources.komj, Name, e.Message);

                this.SensorData.ErrorMessage = e.Message;
                this.SensorData.StatusFlag = SensorStatus.ERROR;
                this.SensorData.Exception = e;
                sLogger.DebugFormat(SensorResources.Kom + System.Environment.NewLine + SensorResources.Kon, e.StackTrace);
            }

            // Passes the caller's flags on; no event data is handed over from here.
            SubExecute(null, pPerformActionDirectly, pSkipStatusInformationUpdate, pResetSensorDataAfterCheck);
        }

        /// <summary>
        /// Continues once data is gathered, from Execute or from a subclass passing event data:
        /// raises AfterCheck, runs the rules, persists, notifies and records status. Handlers can
        /// end the cycle through Handled, veto or force persistence, and turn off notifications or
        /// status updates.
        /// </summary>
        protected void SubExecute(SensorData pSensorData = null, bool pPerformActionDirectly = true,
                                  bool pSkipStatusInformationUpdate = false, bool pResetSensorDataAfterCheck = true)
        {
            LifetimeOperation lSensorExecutionMode = LifetimeOperation;

            // Only event collectors take pSensorData, and only when DependsOnSensorCheck is unset
            // or reports the parent sensor OK; otherwise the cycle ends here with nothing
            // persisted or recorded.
            if (lSensorExecutionMode == LifetimeOperation.EventCollector)
            {
                IDependsOnSensorCheck lSensorDependCheck = this.DependsOnSensorCheck;

                if (lSensorDependCheck != null)
                {
                    bool lSkipExecution = !lSensorDependCheck.IsParentSensorOk(this.DependsOnSensor);

                    if (lSkipExecution)
                    {
                        sLogger.InfoFormat(SensorResources.kok,
                                       this.Name, this.Id,
                                       this.DependsOnSensor.Name, this.DependsOnSensor.Id);
                        return;
                    }
                }

                this.SensorData = pSensorData;
            }

            var lCheckEventArgs = new CheckEventArgs(this);

            // AfterCheck stops LatencyTimer; a handler that sets Handled ends the cycle before
            // rules run or anything is saved.
            OnAfterCheck(lCheckEventArgs);

            if (lCheckEventArgs.Handled)
                return;

            var lConditionEventArgs = new ConditionEventArgs(this) {PerformActionDirectly = pPerformActionDirectly};
            var lErrorDuringConditionCheck = new List<ConditionEvaluationException>();

            // lHandled is true only when ProcessConditions went through every rule; it is false
            // when BeforeCondition disabled processing or a rule stopped the run early.
            bool lHandled = ProcessConditions(lErrorDuringConditionCheck, lConditionEventArgs);

            var lPersistCheckEventArgs = new CheckEventArgs(this);

            OnBeforePersist(lPersistCheckEventArgs);

            // Saved only if all three event arguments allow it. PersistDirectly on the check or
            // persist arguments passes false, which hands the data to
            // WatchConfig.OnSaveSensorData; otherwise PersistCheckResult saves it itself in a new
            // session.
            if (lCheckEventArgs.PersistResult && lConditionEventArgs.PersistResult && lPersistCheckEventArgs.PersistResult)
            {
                if (lCheckEventArgs.PersistDirectly || lPersistCheckEventArgs.PersistDirectly)
                {
                    PersistCheckResult(this.SensorData, false);
                }
                else
                {
                    PersistCheckResult(this.SensorData, true);
                }
            }

            // Handlers receive the AfterCheck arguments here, not the ones passed to
            // BeforePersist.
            OnAfterPersistCheck(lCheckEventArgs);

            // Rule evaluation errors are logged and the first one attached to the data only when
            // all rules were processed; after an early stop they are neither logged nor attached.
            if (lHandled && (lErrorDuringConditionCheck.Count > 0))
            {
                sLogger.ErrorFormat(SensorResources.kur, Name, Id);

                foreach (ConditionEvaluationException lException in lErrorDuringConditionCheck)
                {
                    sLogger.Error(lException.Message, lException);
                }

                this.SensorData.ConditionEvaluationException = lErrorDuringConditionCheck[0];
            }

            // Example: LastStatus OK and a new StatusFlag of ERROR sends one notification carrying
            // both values, while OK followed by OK sends none; AfterCheck handlers can turn
            // notification off.
            if (!(m_LastStatus.HasValue) || ((m_LastStatus.Value != this.SensorData.StatusFlag)))
            {
                if (lCheckEventArgs.SendStatusChangedNotification)
                {
                    StatusChangedNotifier.Notify(this, m_LastStatus, this.SensorData.StatusFlag);
                }
            }

            // Recorded whether or not a notification went out, so the next check compares against
            // this one.
            m_LastStatus = this.SensorData.StatusFlag;

            if (!(pSkipStatusInformationUpdate) && lCheckEventArgs.UpdateStatusInformation)
            {
                // Appends this status and check time to StatusInformation and writes it through
                // the repository, unless the caller or an AfterCheck handler opted out.
                StatusInformation.AddCurrentStatus(this.SensorData.StatusFlag, this.SensorData.CheckTime);

                WatchConfig.Instance.SensorRepository.UpdateStatusInformation(StatusInformation);
            }

            // SensorData is kept in the test environment, outside the service, or when the caller
            // asks; otherwise it is released here and rebuilt on the next read.
            if (WatchConfig.WatchConfigTestEnvironment || !WatchConfig.IsService || !pResetSensorDataAfterCheck) return;

            SensorData = null; // prevent memory leaks
        }

        /// <summary>
        /// Runs the sensor's own Rules.
        /// </summary>
        protected bool ProcessConditions(List<ConditionEvaluationException> pConditionEvaluationExceptions,
                                         ConditionEventArgs pConditionEventArgs)
        {
            return ProcessConditions(this.Rules, pConditionEvaluationExceptions, pConditionEventArgs);
        }

        /// <summary>
        /// Returns true only when every rule in pRules was visited and AfterCondition raised. Each
        /// rule with actions that is outside its excluded time is evaluated if active; its actions
        /// run on a match, and rules carrying an IStatusAction visit their actions even without a
        /// match so notification handling still happens.
        /// </summary>
        protected bool ProcessConditions(IList<Condition> pRules, List<ConditionEvaluationException> pConditionEvaluationExceptions,
                                         ConditionEventArgs pConditionEventArgs)
        {
            this.OnBeforeCondition(pConditionEventArgs);

            // BeforeCondition handlers can set ProcessConditions to false to skip all rules; then
            // no actions run, AfterCondition is not raised and false is returned.
            if (pConditionEventArgs.ProcessConditions)
            {
                // Set after the user answers Yes, so the confirmation box appears at most once per
                // call.
                bool lLastActionResultWasCancelled = false;

                foreach (Condition lCondition in pRules)
                {
                    try
                    {
                        if ((lCondition.AssociatedActions == null) || (lCondition.AssociatedActions.Count == 0))
                            // no actions to process, skip the rest of the checks
                            continue;
                    }
                    catch (LazyInitializationException)
                    {
                        // The rule's actions could not be loaded lazily; a new session is opened
                        // and the rule reattached with LockMode.None, without a version check or
                        // database lock, so its actions can load, and the session closes as the
                        // loop moves on.
                        using (ISession s = WatchConfig.Instance.SessionFactory.OpenSession())
                        {
                            s.Lock(lCondition, LockMode.None);
                            if ((lCondition.AssociatedActions == null) ||
                                (lCondition.AssociatedActions.Count == 0)) // no actions to process, skip the rest of the checks
                                continue;
                        }
                    }

                    // A rule in its excluded time is only logged; its actions are not touched.
                    if (lCondition.IsWithinExcludedTime(DateTime.Now))
                    {
                        sLogger.DebugFormat(SensorResources.kou, Name, Id);
                    }
                    else
                    {
                        bool lIsMatch = false;

                        // An inactive rule is not evaluated and counts as not matched, but its
                        // status actions are still visited below.
                        if (lCondition.Active)
                        {
                            try
                            {
                                lIsMatch = lCondition.ActionRequired(this, pConditionEventArgs);
                                // Records the outcome so the rule can track consecutive matches.
                                lCondition.UpdateMatchedConsecutively(lIsMatch);
                            }
                            catch (Exception e)
                            {
                                // An evaluation error is collected and the rule skipped; the
                                // remaining rules still run.
                                pConditionEvaluationExceptions.Add(new ConditionEvaluationException(lCondition, e));

                                continue;
                            }
                        }

                        bool lContainsStatusAction = lCondition.AssociatedActions.Any(action => action is IStatusAction);

                        if (lIsMatch || lContainsStatusAction)
                        {
                            // Outside the service, a matching rule first passes these gates: event
                            // collectors and a cancelled sensor stop the whole run, and when
                            // actions are to run directly the user is asked once to confirm; No
                            // stops the run with false.
                            if (!WatchConfig.IsService)
                            {
                                if (this.LifetimeOperation == LifetimeOperation.EventCollector)
                                {
                                    return false;
                                }

                                if (this.IsCancelled)
                                {
                                    this.IsCancelled = false;

                                    return false;
                                }

                                if (pConditionEventArgs.PerformActionDirectly)
                                {
                                    if (!lLastActionResultWasCancelled)
                                    {
                                        DialogResult lDialogResult =
                                            MessageBox.Show(SensorResources.kal, SensorResources.kam,
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                        if (lDialogResult == DialogResult.No)
                                        {
                                            return false;
                                        }

                                        lLastActionResultWasCancelled = true;
                                    }
                                }
                            }

                            foreach (Cysaren.ServerSentinel.Actions.Action lAction in lCondition.AssociatedActions)
                            {
                                try
                                {
                                    // Inactive actions and actions inside their own excluded time
                                    // are logged as Inactive and skipped.
                                    if (!lAction.Active)
                                    {
                                        sLogger.DebugFormat(SensorResources.kon, lAction.Name, lAction.Id);
                                        ActionLog.CreateActionLogEntry(this, lCondition, lAction, ActionResult.Inactive());
                                        continue;
                                    }

                                    if (lAction.IsWithinExcludedTime(DateTime.Now))
                                    {
                                        sLogger.DebugFormat(SensorResources.koo, Name, Id);
                                        ActionLog.CreateActionLogEntry(this, lCondition, lAction, ActionResult.Inactive());

                                        continue;
                                    }

                                    // An ActionDontExecute action is executed and logged even
                                    // without a match, then ends the whole run with false, so
                                    // later actions and rules are not processed.
                                    if (lAction is ActionDontExecute)
                                    {
                                        ActionLog.CreateActionLogEntry(this, lCondition, lAction,
                                                                       lAction.Execute(this, lCondition));
                                        return false;
                                    }

                                    // Actions run only on a real match, and a result of type
                                    // Aborted is not logged; status actions reached without a
                                    // match only get the notification handling below.
                                    if (lIsMatch)
                                    {
                                        ActionResult lResult2 = lAction.Execute(this, lCondition);

                                        if (lResult2.Type != ActionResultTypes.Aborted)
                                        {
                                            ActionLog.CreateActionLogEntry(this, lCondition, lAction, lResult2);
                                        }
                                    }

                                    // Process notification, if notification is enabled.
                                    SensorHelper.HandleActionNotificationItem(lAction);
                                }
                                catch (ThreadAbortException)
                                {
                                    sLogger.InfoFormat(SensorResources.koq, lAction.Name); // normal thread abort.
                                }
                                catch (Exception e)
                                {
                                    // For NHibernate ADO errors the underlying database exception
                                    // is logged when one can be extracted, otherwise the original
                                    // one.
                                    if (e is GenericADOException)
                                    {
                                        Exception lExceptionText = ADOExceptionHelper.ExtractDbException(e);
                                        if (lExceptionText == null)
                                        {
                                            lExceptionText = e;
                                        }

                                        e = lExceptionText;
                                    }

                                    // A failing action is logged, written to the registry error
                                    // report and recorded as Failed; the loop continues with the
                                    // next action.
                                    sLogger.ErrorFormat(e, SensorResources.koh, lAction.Name, lAction.GetType().Name);

                                    ErrorReport.WriteErrorToRegistry(
                                        string.Format(CultureInfo.CurrentCulture, Properties.Resources.iof,
                                                      lAction.Name, e.Message), e);

                                    ActionLog.CreateActionLogEntry(this, lCondition, lAction, ActionResult.Failed(e));

                                    sLogger.Debug(e.StackTrace, null);
                                }
                            }
                        }
                    }
                }

                // Errors collected for rules are handed to AfterCondition handlers through the
                // event arguments.
                pConditionEventArgs.EvaluationExceptions = pConditionEvaluationExceptions;
            }
            else
            {
                return false;
            }

            this.OnAfterCondition(pConditionEventArgs);

            return true;
        }

        #region Persistence

        /// <summary>
        /// With pAsync false the data is passed to WatchConfig.OnSaveSensorData and the method
        /// returns at once; with true it is saved here in a new session and transaction under the
        /// SessionAccess lock.
        /// </summary>
        public static void PersistCheckResult(SensorData pSensorData, bool pAsync)
        {
            if (!(pAsync))
            {
                WatchConfig.Instance.OnSaveSensorData(pSensorData);
                return;
            }

            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    try
                    {
                        using (ITransaction lTx = lSession.BeginTransaction())
                        {
                            SensorData lSensorData = pSensorData;
                            var lGenerateSubClassInsterface = pSensorData as ICompilerServiceGenerated;

                            // For ICompilerServiceGenerated data an instance of its base type is
                            // built and filled from it, and that instance is saved; the new Id is
                            // then copied back onto the caller's object.
                            if (lGenerateSubClassInsterface != null)
                            {
                                lSensorData =
                                    DataOperation.InstantiateType<SensorData>(pSensorData.GetType().BaseType);
                                DataOperation.ShallowCopyObjectToBaseType(pSensorData, lSensorData);
                            }

                            lSession.Save(lSensorData);
                            lSession.Transaction.Commit();

                            if (lGenerateSubClassInsterface != null)
                                pSensorData.Id = lSensorData.Id;
                        }
                    }
                    catch (ADOException e)
                    {
                        // Database errors are logged together with the data's text and rethrown,
                        // so the Evict below runs only after a successful save.
                        sLogger.FatalFormat(SensorResources.ook, e.Message);
                        sLogger.InfoFormat(SensorResources.ool + Environment.NewLine + "{0}", pSensorData.ToString());

                        throw;
                    }

                    lSession.Evict(pSensorData);
                }
            }
        }

        /// <summary>
        /// Uses the type of a throwaway SensorData from CreateSensorData as the data type.
        /// </summary>
        public virtual List<SensorData> GetLastPersistedSensorData(ISession pSession, int pNumber)
        {
            return GetLastPersistedSensorData(pSession, pNumber, CreateSensorData().GetType());
        }

        protected virtual List<SensorData> GetLastPersistedSensorData(ISession pSession, Int32 pNumber, System.Type pSensorDataType)
        {
            var lResult = new List<SensorData>();

            try
            {
                // Asks the repository for pNumber recent records of this sensor; lazy records are
                // fully loaded through FetchAll and generated-subclass records converted through
                // GenerateInterface, keeping the repository's order.
                IList<SensorData> lResultset = SensorDataRepository.Instance.Get(this, pNumber);

                foreach (SensorData lSensorData in lResultset)
                {
                    SensorData lSensorDataResult = lSensorData;

                    var lFetchAll = lSensorDataResult as IUseLaziness;

                    if (lFetchAll != null)
                        lSensorDataResult = lFetchAll.FetchAll();

                    var lGenerateSubClassInterface = lSensorDataResult as IGenerateSubClassInterface;

                    if (lGenerateSubClassInterface != null)
                        lSensorDataResult = lGenerateSubClassInterface.GenerateInterface();

                    lResult.Add(lSensorDataResult);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and rethrown, so a partly filled list is never returned.
                sLogger.Error(e.Message, null);
                throw;
            }

            return lResult;
        }

        #endregion

        #endregion

        #region Public

        /// <summary>
        /// Resets identity so the sensor can be stored as a new one: Id -1, the value CopyTo gives
        /// copies and their rules, a new Guid and Version 0.
        /// </summary>
        public virtual void CleanUp()
        {
            Id = -1;
            Guid = Guid.NewGuid();
            Version = 0;
        }

        public virtual void CopyTo(Sensor pDestinationSensor)
        {
            #region Checks & Balances

            // The destination must be a different, non-null instance of exactly this runtime type,
            // not a subclass or a base.
            if (ReferenceEquals(this, pDestinationSensor))
                throw new ArgumentException(SensorResources.koa, "pDestinationSensor");

            if (pDestinationSensor == null)
                throw new ArgumentNullException("pDestinationSensor");

            if (pDestinationSensor.GetType() != GetType())
                throw new ArgumentException(SensorResources.kob, "pDestinationSensor");

            #endregion
            #region execute

            // Both sensors are locked, source first, for the whole copy.
            lock (this)
            {
                lock (pDestinationSensor)
                {
                    // Clone this sensor
                    DataOperation.ShallowCopyObject(this, pDestinationSensor);

                    // Set this one to NULL!
                    pDestinationSensor.LastStatus = null;

                    // Empty Rules collection
                    pDestinationSensor.Rules = new ObservableCollection<Condition>();

                    // Cleanup sensor, prevents saving of dupliates
                    pDestinationSensor.Id = -1;
                    // Copies the set, so adding or removing triggers on one sensor does not change
                    // the other; the trigger objects themselves are shared.
                    pDestinationSensor.m_Triggers = new HashSet<TriggerBase>(Triggers);
                    // A fresh StatusInformation, together with the null LastStatus and
                    // LastCheckTime, starts the copy without history.
                    pDestinationSensor.StatusInformation = new SensorStatusInformation();

                    pDestinationSensor.LastCheckTime = null;

                    // create copy of each condition and add it to the destination sensor
                    foreach (Condition lSourceCondition in Rules)
                    {
                        // Each rule is copied as its own runtime type; its action list is emptied
                        // and refilled with the same action objects, so copied rules share actions
                        // but not lists, and each gets Id -1 like the copied sensor.
                        Condition lDestinationCondition = DataOperation.InstantiateType<Condition>(lSourceCondition.GetType());

                        DataOperation.ShallowCopyObject(lSourceCondition, lDestinationCondition);

                        lDestinationCondition.AssociatedActionsClear();

                        foreach (var lAssociatedAction in lSourceCondition.AssociatedActions)
                        {
                            lDestinationCondition.AssociatedActions.Add(lAssociatedAction);
                        }

                        lDestinationCondition.Id = -1;

                        pDestinationSensor.Rules.Add(lDestinationCondition);
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Lists, sorted by property name, each public property with TemplateEngineSourceAttribute
        /// that passes the Visibility.Always check and has a non-empty formatted value, one
        /// "DisplayName: value" line each; e.g. Description "Disk C" with display name Description
        /// gives "Description: Disk C" and a newline.
        /// </summary>
        public override string ToString()
        {
            var lResult = string.Empty;

            PropertyInfo[] lProperties = GetType().GetProperties();
            IOrderedEnumerable<PropertyInfo> lOrderedResult = lProperties.OrderBy(i => i.Name);

            foreach (PropertyInfo l in lOrderedResult)
            {
                var lProperty = l;

                if (lProperty != null)
                {
                    var lPropField = lProperty.GetCustomAttribute<TemplateEngineSourceAttribute>();

                    if (lPropField != null)
                    {
                        string lOutput = string.Empty;

                        if (!VisibilityAttribute.CheckForVisibility(lProperty, Visibility.Always))
                            continue;

                        string lProp = TemplateEngineWrapper.GetFormattedValue(lProperty, this).ToString();
                        if (String.IsNullOrEmpty(lProp))
                            continue;

                        lOutput = ((ResourceProviderExtensions.GetDisplayName(lProperty) + ": ") + lProp);

                        lResult = lResult + lOutput + Environment.NewLine;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Same selection and order as ToString, wrapped in table markup instead of separate lines.
        /// </summary>
        public virtual string ToHtml()
        {
            var lResult = string.Empty;

            {
                lResult += "<table class=\"table\">";
            }

            PropertyInfo[] lProperties = GetType().GetProperties();
            IOrderedEnumerable<PropertyInfo> lOrderedResult = lProperties.OrderBy(i => i.Name);

            foreach (PropertyInfo l in lOrderedResult)
            {
                var lProperty = l;

                if (lProperty != null)
                {
                    var lPropField = lProperty.GetCustomAttribute<TemplateEngineSourceAttribute>();

                    if (lPropField != null)
                    {
                        string lOutput = string.Empty;

                        if (!VisibilityAttribute.CheckForVisibility(lProperty, Visibility.Always))
                            continue;

                        string lProp = TemplateEngineWrapper.GetFormattedValue(lProperty, this).ToString();
                        if (String.IsNullOrEmpty(lProp))
                            continue;

                        lOutput = "<ColumnDefinition Width=\"5\" />" + ((ResourceProviderExtensions.GetDisplayName(lProperty) + ": ") + lProp) + "</TableColumn>";

                        lResult = lResult + lOutput + "<ColumnDefinition Width=\"5\" />";
                    }
                }
            }

            lResult += "</table>";

            return lResult;
        }

        #region check url status

        /// <summary>
        /// Trims backslashes and slashes from both ends so a UNC-style host such as \\srv01\
        /// becomes srv01, then tries a TCP connect; only a SocketException yields false, other
        /// exceptions, such as those for a null host, propagate.
        /// </summary>
        protected static bool IsServiceAvailable(string pHostname, int pPort)
        {
            bool lResult;

            using (var lTcpClient = new TcpClient())
            {
                try
                {
                    pHostname = pHostname.Trim('\\', '/');
                    lTcpClient.Connect(pHostname, pPort);
                    lResult = true;
                }
                catch (SocketException)
                {
                    lResult = false;
                }
            }

            return lResult;
        }

        protected bool IsPropertyUsed<T>(Expression<Func<T, object>> pSelector)
        {
            // True when any active ConditionRelation in Rules names the property the selector
            // picks; e.g. d => d.FreeSpace matches PropertyName "FreeSpace" but not "freeSpace",
            // as the comparison is ordinal; other rule types are ignored.
            return Rules.OfType<ConditionRelation>().Where(i => i.PropertyName.Equals(pSelector.GetPropertyInfo().Name)).Any(i => i.Active);
        }

        private bool HasActiveActionsOfType<TAction>()
        {
            // Only active ConditionRelation rules count; the result is true as soon as one of
            // their actions is a TAction.
            var lActiveActionsFound =
                Rules.OfType<ConditionRelation>().Where(i => i.Active).SelectMany(i => i.AssociatedActions).OfType<TAction>().
                    Any();
            return lActiveActionsFound;
        }

        #endregion

        #endregion
        #endregion
    }
}
