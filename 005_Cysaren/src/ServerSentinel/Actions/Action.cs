/*
 * Defines the abstract persisted base for actions that a sensor condition triggers, mapped by
 * NHibernate attributes and serialized as a data contract. Execute builds a text for the
 * triggering condition through AppendDescription and CreateDesricption and appends it to the
 * sensor data's Status, skipping text that Status already holds. Editable properties raise
 * PropertyChanged through OnPropertyChanged, which first runs CheckForValidSettings so that, while
 * ValidateSettings is on, a change in SettingsInvalid raises SettingsChangedValid or
 * SettingsChangedInvalid. Identity rests on a Guid that is created on first read and used for
 * equality and hashing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.Data;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Editors;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Time;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;
using ID = NHibernate.Mapping.Attributes.IdAttribute;

namespace Cysaren.ServerSentinel.Actions
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    /// <summary>
    /// Equality requires the same runtime type and the same non-empty Guid, so equal actions are
    /// always instances of the same concrete subclass.
    /// </summary>
    [Serializable, DataContract]
    [Class (Polymorphism = PolymorphismType.Explicit, Table = "`Action`")]
    [SentinelObject]
    public abstract class Action : 
        INotifyPropertyChanged, 
        IIdentifiable, 
        IActivatable, 
        IDescriptive, 
        IValidateSettings, 
        INotifyValidSettings,
        IExcludeTime,
        IGuid,
        IEquatable<Action> {

        protected const string cDescriptionPostfix = "_Description";

        /// <summary>
        /// nameof yields only the member name, so this constant is "[Test] " with a trailing space.
        /// </summary>
        public const string cTestPrefix = "[" + nameof (Strings.Test) + "] ";

        #region Properties

        [XmlIgnore]
        [Browsable (false)]
        public virtual NotificationItem NotificationItem { get; } = null;

        #region IValidateSettings impl.

        /// <summary>
        /// Off by default, so CheckForValidSettings raises no settings events until a caller turns
        /// this on.
        /// </summary>
        private bool m_ValidateSettings = false;

        [Browsable (false)]
        [DefaultValue (false)]
        public virtual bool ValidateSettings {
            get {
                return m_ValidateSettings;
            }
            set {
                m_ValidateSettings = value;
            }
        }

        #endregion

        /// <summary>
        /// NHibernate uses this for optimistic concurrency; a value of 0 marks an instance that has
        /// not been saved.
        /// </summary>
        [Version (UnsavedValue = "0")]
        [Browsable (false)]
        [XmlIgnore]
        [DataMember]
        public virtual Int32 Version { get; set; }

        /// <summary>
        /// The base class always reports Valid; only a subclass override can make the settings
        /// events report Invalid.
        /// </summary>
        [Browsable (false)]
        public virtual SettingsStatus SettingsInvalid { get; } = SettingsStatus.Valid;

        [Browsable (false)]
        public virtual IEnumerable<String> SettingsHints { get; } = new String[] { };

        #region IDataItem impl.

        /// <summary>
        /// Starts as Invalid while SettingsInvalid defaults to Valid, so the first check with
        /// ValidateSettings on sees a difference and raises SettingsChangedValid.
        /// </summary>
        private SettingsStatus m_LastSettingsInvalid = SettingsStatus.Invalid;

        #endregion

        [Browsable (false)]
        [XmlIgnore]
        public virtual Object Tag {
            get;
            set;
        }

        [Browsable (false)]
        [XmlIgnore]
        public virtual ModificationState ModificationState {
            get;
            set;
        }

        [Browsable (false)]
        [XmlIgnore]
        public virtual String ExecuteDescription { get; } = string.Empty;

        protected Action ()
        {
        }

        [XmlIgnore]
        [Browsable (false)]
        [ID (0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator (1, Class = "native")]
        public virtual long Id {
            get {
                return m_Id;
            }
            set {
                m_Id = value;
            }
        }

        /// <summary>
        /// -1 matches the Id mapping's UnsavedValue, so NHibernate treats an instance still holding
        /// it as new and lets the native generator assign an Id.
        /// </summary>
        private long m_Id = -1;

        [Browsable (false)]
        [Property]
        [DataMember]
        public virtual Guid Guid {
            get {
                // Guid.Empty means no Guid yet; reading the property creates one and keeps it, so
                // later reads return the same value.
                if (m_Guid == Guid.Empty) {
                    m_Guid = Guid.NewGuid ();
                }
                return m_Guid;
            }
            set {
                m_Guid = value;
            }
        }

        #region IActivatable impl.

        private Boolean m_Active = true;

        /// <summary>
        /// The category string is "1 Action", since nameof gives only the member name.
        /// </summary>
        [Category ("1 " + nameof (Strings.Action))]
        [TypeConverter (typeof (BooleanToStringConverter))]
        [Property (Column = "IsActive")]
        [DefaultValue (true)]
        [DataMember]
        public virtual Boolean Active {
            get {
                return m_Active;
            }
            set {
                // Returning on an unchanged value suppresses both PropertyChanged and the settings
                // check.
                if (m_Active == value) {
                    return;
                }
                m_Active = value;
                OnPropertyChanged (this.GetPropertyName (pSelectorExpression: _ => _.Active));
            }
        }

        #endregion

        [Category ("1 " + nameof (Strings.Action))]
        [TypeConverter (typeof (IvertedBooleanToStringConverter))]
        [Property]
        [DefaultValue (false)]
        [DataMember]
        public virtual Boolean DisableActionLogging {
            get {
                return m_DisableActionLogging;
            }
            set {
                if (m_DisableActionLogging == value) {
                    return;
                }
                m_DisableActionLogging = value;
                OnPropertyChanged ();
            }
        }

        private Guid m_Guid;

        private Boolean m_DisableActionLogging;

        [XmlIgnore]
        [Browsable (false)]
        public virtual Boolean IsLoggingEnabled {
            get {
                return !DisableActionLogging;
            }
            // Writes through DisableActionLogging, so the change is announced under that
            // property's name, not under IsLoggingEnabled.
            set {
                DisableActionLogging = !value;
            }
        }

        #region IDescriptive impl.

        private string m_Name;

        private string m_Description;

        [Category ("1 " + nameof (Strings.Action))]
        [Property (Length = 255)]
        [DefaultValue (null)]
        [DataMember]
        public virtual String Name {
            get {
                return m_Name;
            }
            set {
                // Overlong names are cut to 255 characters to fit the mapped column length.
                m_Name = value.Truncate (255);
                OnPropertyChanged ();
            }
        }

        [Category ("1 " + nameof (Strings.Action))]
        [Property (Length = 512)]
        [DataMember]
        public virtual String Description {
            get {
                return m_Description;
            }
            set {
                m_Description = value.Truncate (512);
                OnPropertyChanged ();
            }
        }

        #endregion

        [Category ("1 " + nameof (Strings.Action))]
        [ManyToOne (0, Name = "ExclusionTimes", Lazy = Laziness.Proxy, ClassType = typeof (ExclusionTimes), Cascade = "all")]
        [Visibility (Visibility.None), Browsable (false)]
        public virtual ExclusionTimes ExclusionTimes {
            get {
                return m_ExclusionTimes;
            }
            set {
                m_ExclusionTimes = value;
            }
        }

        public virtual Boolean IsWithinExcludedTime (DateTime pDateTime)
        {
            // With no exclusion times set, no moment is excluded.
            if (ExclusionTimes == null) {
                return false;
            }
            return ExclusionTimes.IsWithinExcludedTime (pDateTime);
        }

        #region Non Editable flag

        private Boolean m_Editable;

        [Property]
        [DefaultValue (false)]
        [Visibility (Visibility.None), Browsable (false)]
        public virtual Boolean NonEditable {
            get {
                return m_Editable;
            }
            set {
                m_Editable = value;
            }
        }

        #endregion

        [Property (Length = 512)]
        [Visibility (Visibility.None), Browsable (false)]
        public virtual String InternalId {
            get {
                return m_InternalId;
            }
            set {
                m_InternalId = value;
            }
        }

        #endregion // Properties

        #region Events

        public virtual event EventHandler<SettingsChangedEventArgs> SettingsChangedValid;

        public virtual event EventHandler<SettingsChangedEventArgs> SettingsChangedInvalid;

        protected virtual void OnSettingsChangedValid ()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var changeHandler = SettingsChangedValid;
            if (changeHandler == null) {
                return;
            }
            changeHandler (this, new SettingsChangedEventArgs ());
        }

        protected virtual void OnSettingsChangedInvalid ()
        {
            var changeHandler = SettingsChangedInvalid;
            if (changeHandler == null) {
                return;
            }
            changeHandler (this, new SettingsChangedEventArgs ());
        }

        #endregion // Events
        
        #region Object refactoring methods

        public virtual void CleanUp ()
        {
            // Resetting to the unsaved value makes the next save insert this object as a new row.
            Id = -1;
        }

        #endregion

        #region Execution

        private static readonly ILog cLogger = LogManager.GetLogger (typeof (Action));

        #region Testing

        public virtual ActionResult Test (Sensor pSensor, Condition pActionCondition, out bool pHandleNotificationItem)
        {
            // Always asks the caller to handle the notification item, then runs the normal
            // Execute, so a test has the same effect on the sensor's Status.
            pHandleNotificationItem = true;
            return Execute (pSensor, pActionCondition);
        }

        #endregion

        public virtual ActionResult Execute (Sensor pSensor, Condition pActionCondition)
        {
            if (pSensor == null) {
                throw new ArgumentNullException ("pSensor");
            }
            if (pActionCondition == null) {
                throw new ArgumentNullException ("pActionCondition");
            }
            // The base implementation only appends a description to the sensor's Status and
            // reports success.
            SensorData sensorData = null;
            var description = string.Empty;
            sensorData = pSensor.SensorData;
            // Goes through the virtual AppendDescription, so a subclass can change the text while
            // this method keeps the joining rules below.
            description = AppendDescription (pActionCondition, sensorData);
            cLogger.DebugFormat ("Executing action '{0}' (#{1}/{2}), caused by condition '{3}' from sensor '{4}'", ToString (), Id, GetType (),
                pActionCondition, pSensor);
            // A null or empty Status is set to empty so the append below starts clean; a newline
            // is added only when both the old Status and the new text are non-empty. For example,
            // Status "A" with description "B" becomes "A", a newline, then "B"; with an empty
            // description it stays "A".
            if (string.IsNullOrEmpty (sensorData.Status)) {
                sensorData.Status = string.Empty;
            } else if (!string.IsNullOrEmpty (description)) {
                sensorData.Status += Environment.NewLine;
            }
            sensorData.Status += description;
            return ActionResult.Successful ();
        }

        public virtual string CreateDesricption (Condition pActionCondition, SensorData sensorData)
        {
            var description = string.Empty;

            // A condition needing one match uses the "regardless" template; any other
            // ConsecutiveMatches count uses the "consecutive times" template.
            if (pActionCondition.ConsecutiveMatches == 1) {
                // With a criterion set, the template is filled only with an empty string and the
                // condition's name; without one, the condition builds its own text from the
                // template and the sensor data's runtime type.
                if (pActionCondition.Criterion != null) {
                    description = Resources.ActionConditionRegardlessNoCriterionMetTemplate.FormatString (string.Empty, pActionCondition.Name);
                } else {
                    description = pActionCondition.GetHumanReadableDescription (Resources.ActionConditionRegardlessNoCriterionMetTemplate, sensorData.GetType ()); 
                }
            } else {
                if (pActionCondition.Criterion != null) {
                    description = Resources.ActionConditionConsecutiveTimesNoCriterionMetTemplate.FormatString (string.Empty, pActionCondition.Name);
                } else {
                    description = pActionCondition.GetHumanReadableDescription (Resources.ActionConditionConsecutiveTimesNoCriterionMetTemplate, sensorData.GetType ());
                }
            }
            if (sensorData.Status == null) {
                return description;
            } else if (sensorData.Status.Contains (description)) {
                return string.Empty;
            }
            return description;
        }

        public virtual string AppendDescription(Condition pActionCondition, SensorData pSensorData)
        {
            // The base version adds nothing to CreateDesricption; it exists as the override point
            // that Execute calls.
            return CreateDesricption (pActionCondition, pSensorData);
        }

        #endregion // Execution

        #region IEquatable impl.

        public virtual Boolean Equals (Action pOtherAction)
        {
            if (pOtherAction == null) {
                return false;
            }
            // Reference equality short-circuits, so an instance equals itself even before its Guid
            // is read.
            if (this == pOtherAction) {
                return true;
            }
            // Compares the backing field, not the Guid property, so reading it here never creates
            // a Guid. Distinct instances whose Guid was never read hold Guid.Empty and are not
            // equal.
            return m_Guid != Guid.Empty && m_Guid.Equals (pOtherAction.m_Guid);
        }

        public override Boolean Equals (Object pObject)
        {
            if (pObject == null) {
                return false;
            }
            if (this == pObject) {
                return true;
            }
            // Requires an exact runtime type match, so actions of different subclasses are unequal
            // even with the same Guid.
            if (pObject.GetType () != GetType ()) {
                return false;
            }
            return Equals ((Action)pObject);
        }

        public override int GetHashCode ()
        {
            // Hashes the backing field directly, so it does not create a Guid; an instance whose
            // Guid was never read hashes as Guid.Empty.
            return m_Guid.GetHashCode ();
        }
        #endregion

        #region INotifyPropertyChanged impl.

        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name when no argument is given.
        /// </summary>
        public virtual void OnPropertyChanged ([CallerMemberName] string pPropertyName = "")
        {
            // Runs before the subscriber check, so settings events can fire even when nothing
            // listens to PropertyChanged.
            CheckForValidSettings ();
            var changeHandler = PropertyChanged;
            if (changeHandler == null) {
                return;
            }
            changeHandler (this, new PropertyChangedEventArgs (pPropertyName));
        }

        public virtual void CheckForValidSettings ()
        {
            // Acts only on a transition: the last reported status is stored first, so repeated
            // changes with the same status raise nothing. A status that is neither Invalid nor
            // Valid is stored but raises no event.
            if (ValidateSettings && !(SettingsInvalid == m_LastSettingsInvalid)) {
                m_LastSettingsInvalid = SettingsInvalid;
                if (SettingsInvalid == SettingsStatus.Invalid) {
                    OnSettingsChangedInvalid ();
                } else if (SettingsInvalid == SettingsStatus.Valid) {
                    OnSettingsChangedValid ();
                }
            }
        }

        #endregion // INotifyPropertyChanged impl.

        #region Internal variables

        private string m_InternalId;

        private ExclusionTimes m_ExclusionTimes;

        #endregion
    }
}
