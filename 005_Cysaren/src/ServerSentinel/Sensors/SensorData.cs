/*
 * Abstract base for a sensor check result: it holds the status, timing, error and identity of one
 * check, and renders its properties as plain text or HTML for the template engine. ToString and
 * ToHtml walk every property whose visibility check with Visibility.Always passes, sorted by name.
 * ShortSensorData and ShortSensorHTML use only properties marked ImportantProperty, and cache that
 * list per runtime type in a static dictionary shared by all instances. Equality and hashing rest
 * on a GUID that is created the first time it is read. The ITypeDescriptorContext members depend
 * on CreatePropertyDescriptor, which stores the descriptor that the PropertyDescriptor getter
 * later returns.
 */
namespace Cysaren.ServerSentinel.Sensors {
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Attributes;
    using DataModel;
    using DataModel.Attributes;
    using DataModel.Sensors;
    using Jam.Diagnostics.Logging;
    using ExtensionMethods;
    using Resources;
    using Jam.TemplateEngine;
    using Converter = Cysaren.ServerSentinel.Converter;
    using Conditions;
    using System.Xml.Serialization;

    [Visibility(Visibility.None)]
    [DataContract]
    public abstract class SensorData : INotifyPropertyChanged, IIdentifiable, ITypeDescriptorContext, IServiceProvider {

        protected const string cPropertyShortSensorData = "ShortSensorData";

        private const string cPropertyShortSensorDataHTML = "ShortSensorDataHTML";
        private const string cPropertyCheckTime = "CheckTime";
        private const string cPropertyResponseTime = "ResponseTime";
        internal const string cPropertyStatus = "Status";
        private const string cPropertySensorData = "SensorData";
        private const string cPropertySensorDataHTML = "SensorDataHTML";
        private const string cPropertyStatusFlag = "StatusFlag";

        protected const string cDescriptionPostfix = "_Description";
        protected const string cSensorDataIcon = "book16";
        protected const string cSensorDataGroup = "TemplateEngine_Group_SensorData";

        /// <summary>
        /// Caches, per concrete type, the public properties that carry ImportantPropertyAttribute
        /// (inherited ones included), sorted by name. Reflection runs once per type, and every
        /// instance of every subclass reads the same cache.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, IList<PropertyInfo>> sShortSensorDataDictionary =
            new ConcurrentDictionary<Type, IList<PropertyInfo>>();

        private static readonly ILog sLog = LogManager.GetLogger(typeof(SensorData));
        private string mErrorMessage;
        private System.Exception mException;
        private ConditionEvaluationException mConditionEvaluationException;
        /// <summary>
        /// -1 is the starting Id, and CleanUp sets this value again.
        /// </summary>
        private long mId = -1;
        private Sensor mDataOrigin;
        /// <summary>
        /// Set when the object is constructed, in local time, so a check that never assigns
        /// CheckTime reports its creation time.
        /// </summary>
        private DateTime mCheckTime = DateTime.Now;
        private Guid mGuid;
        private long mResponseTime;
        private SensorStatus mStatusFlag;
        private string mStatus;

        public virtual event PropertyChangedEventHandler PropertyChanged;

        private PropertyDescriptor mCurrentPropertyDescriptor;

        private IContainer mContainer;

        protected static ConcurrentDictionary<Type, IList<PropertyInfo>> ShortSensorDataDictionary {
            get { return sShortSensorDataDictionary; }
        }

        /// <summary>
        /// Wraps the SensorDataHTML name in the template engine's variable markers. It is the same
        /// name under which SensorStringDataHTML is registered as a template source.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public static string SensorDataHTMLVariableName {
            get {
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + cPropertySensorDataHTML +
                       TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        /// <summary>
        /// Builds the marked variable name for ShortSensorDataHTML, the name under which
        /// ShortSensorHTML is registered.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public static string ShortSensorDataHTMLVariableName {
            get {
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + cPropertyShortSensorDataHTML +
                       TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        #region SensorData Members

        [Category("1 SensorData")]
        [DataMember]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual System.Exception Exception {
            get { return mException; }
            set { mException = value; }
        }

        /// <summary>
        /// Read-only in the property grid and shown through SensorCheckExceptionUIConverter, but it
        /// is still a serialized DataMember.
        /// </summary>
        [Browsable(false)]
        [DataMember]
        [ReadOnly(true)]
        [TypeConverter(typeof(SensorCheckExceptionUIConverter))]
        [Visibility(Visibility.Expert)]
        public virtual ConditionEvaluationException ConditionEvaluationException {
            get { return mConditionEvaluationException; }
            set { mConditionEvaluationException = value; }
        }

        /// <summary>
        /// Exposes the full plain-text rendering from ToString to templates under the SensorData
        /// name.
        /// </summary>
        [Browsable(false)]
        [TemplateEngineSource(typeof(SensorData), cPropertySensorData, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual string SensorDataString {
            get { return ToString(); }
        }

        [Browsable(false)]
        [TemplateEngineSource(typeof(Sensor), cPropertySensorDataHTML, false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual string SensorStringDataHTML {
            get { return ToHtml(); }
        }

        /// <summary>
        /// Produces one "DisplayName: value" line for each important property that has a non-empty
        /// formatted value. For example, ErrorMessage "timeout" and StatusFlag give two lines,
        /// ordered by property name.
        /// </summary>
        [Browsable(false)]
        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensorData, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual string ShortSensorData {
            get {
                string @string = string.Empty;

                // GetOrAdd can run the factory more than once when threads race, but only one list
                // is stored. The factory is pure reflection, so a repeated run is harmless.
                IList<PropertyInfo> importantPropertiesInfo =
                    ShortSensorDataDictionary.GetOrAdd(GetType(), pType =>
                                                                  pType.GetProperties()
                                                                       .Where(i => i.IsAttributeDefined<ImportantPropertyAttribute>(true))
                                                                       .OrderBy(i => i.Name).ToList());
                foreach (PropertyInfo lPropertyInfo in importantPropertiesInfo) {
                    string value = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, this).ToString();
                    if (!string.IsNullOrEmpty(value)) {
                        // Caps each value near 4000 characters: the first 3997 are kept and "..."
                        // is added, so one large property cannot grow the text without limit.
                        if (value.Length > 4000) {
                            value = value.Truncate(3997) + "...";
                        }

                        @string += lPropertyInfo.GetDisplayName() + ": " + value + Environment.NewLine;
                    }
                }
                // Anything over 160 characters is logged at info level but still returned whole.
                // The length only triggers the log message.
                if (@string.Length > 160) {
                    sLog.InfoFormat(Strings.sensor_data__short_size_is_more_than_expected__, @string);
                }

                return @string;
            }
        }

        /// <summary>
        /// HTML version of ShortSensorData. It uses the same cached property list and truncation,
        /// and wraps each row in a table.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [Visibility(Visibility.None)]
        [TemplateEngineSource(typeof(Sensor), cPropertyShortSensorDataHTML, false)]
        public virtual string ShortSensorHTML {
            get {
                string @string = string.Empty;

                IList<PropertyInfo> importantPropertiesInfo =
                    ShortSensorDataDictionary.GetOrAdd(GetType(), pType =>
                                                                  pType.GetProperties()
                                                                       .Where(i => i.IsAttributeDefined<ImportantPropertyAttribute>(true))
                                                                       .OrderBy(i => i.Name).ToList());
                @string += @"<table>";

                foreach (PropertyInfo lPropertyInfo in importantPropertiesInfo) {
                    string lHTMLString = default(string),
                           lNormalString = default(string);

                    lNormalString = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, this).ToString();
                    if (!string.IsNullOrEmpty(lNormalString)) {
                        if (lNormalString.Length > 4000) {
                            lNormalString = lNormalString.Truncate(3997) + "...";
                        }
                        // The display name and the value are both HTML-encoded, so markup inside
                        // sensor output shows up as text instead of being rendered.
                        lHTMLString += "<tr><td>" + System.Net.WebUtility.HtmlEncode(lPropertyInfo.GetDisplayName()) + "</td><td>"
                                       + System.Net.WebUtility.HtmlEncode(lNormalString) + "</td></tr>";
                        @string += lHTMLString + Environment.NewLine;
                    }
                }

                @string += @"</table>";
                return @string;
            }
        }

        #endregion

        #region IIdentifiable Members

        [Browsable(false)]
        [DataMember]
        [Visibility(Visibility.None)]
        public virtual long Id {
            get { return mId; }
            set { mId = value; }
        }

        #endregion

        #region SensorData Members

        /// <summary>
        /// The Sensor that produced this data. Only derived or same-assembly code can assign it,
        /// and ToHtml reads its comment.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        public virtual Sensor DataOrigin {
            get { return mDataOrigin; }
            protected internal set { mDataOrigin = value; }
        }

        [Category("1 SensorData")]
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(SensorData), cPropertyCheckTime, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        public virtual DateTime CheckTime {
            get { return mCheckTime; }
            set { mCheckTime = value; }
        }

        #endregion

        #region SensorData Members

        /// <summary>
        /// CheckTime expressed as ticks, giving a plain numeric form of the time.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual long CheckTimeTicks {
            get { return CheckTime.Ticks; }
        }

        /// <summary>
        /// Marked important, so a non-empty error always shows up in the short summaries.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        public virtual string ErrorMessage {
            get { return mErrorMessage; }
            set {
                mErrorMessage = value;

                // A message over 255 characters is cut to 252 plus "...", giving exactly 255. For
                // example, a 300-character message becomes 255 characters, while one of 255 or
                // fewer is stored as is.
                if ((mErrorMessage != null)
                    && mErrorMessage.Length > 255) {
                    mErrorMessage = mErrorMessage.Truncate(252) + "...";
                }
            }
        }

        /// <summary>
        /// Identity used by Equals and GetHashCode. The first read of an unset GUID creates and
        /// stores a new one, so later reads stay stable. Assigning GUID after the object has been
        /// placed in a hash-based collection changes its hash code.
        /// </summary>
        [Browsable(false)]
        [Visibility(Visibility.None)]
        [DataMember]
        public virtual Guid GUID {
            get {
                if (mGuid != Guid.Empty) {
                    return mGuid;
                }
                mGuid = Guid.NewGuid();

                return mGuid;
            }
            set { mGuid = value; }
        }

        /// <summary>
        /// Shown through TimeUnitConverter, and validation requires a value of at least 0.
        /// </summary>
        [Category("1 SensorData")]
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(SensorData), cPropertyResponseTime, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [TypeConverter(typeof(Converter.TimeUnitConverter))]
        [Validation(Minimum = "0")]
        public virtual long ResponseTime {
            get { return mResponseTime; }
            set { mResponseTime = value; }
        }

        /// <summary>
        /// Marked important, so the status flag appears in the short summaries and is displayed as
        /// a localized enum name.
        /// </summary>
        [DataMember]
        [Category("1 SensorData")]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(SensorData), cPropertyStatusFlag, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        public virtual SensorStatus StatusFlag {
            get { return mStatusFlag; }
            set { mStatusFlag = value; }
        }

        [Category("1 SensorData")]
        [DataMember]
        [TemplateEngineSource(typeof(SensorData), cPropertyStatus, cSensorDataGroup)]
        [TemplateEngineToolStripIcon(cSensorDataIcon)]
        [Visibility(Visibility.Always)]
        [ReadOnly(true)]
        public virtual string Status {
            get { return mStatus; }
            set {
                // Status is cut to 255 characters with no marker. It is stored before subscribers
                // are notified, so a handler that reads Status in the event sees the new value.
                mStatus = value.Truncate(255);
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(cPropertyStatus));
                }
            }
        }

        /// <summary>
        /// Two instances are equal when their GUIDs match, whatever their other values. Comparing
        /// two objects whose GUIDs are unset gives each one its own new GUID, so they compare
        /// unequal.
        /// </summary>
        public override bool Equals(object pObj) {
            if (pObj == this) {
                return true;
            }
            var lSerialisierbaresDatenobjekt = pObj as SensorData;
            if (lSerialisierbaresDatenobjekt == null) {
                return false;
            }
            return GUID.Equals(lSerialisierbaresDatenobjekt.GUID);
        }

        /// <summary>
        /// Kept consistent with Equals by hashing the same GUID.
        /// </summary>
        public override int GetHashCode() {
            return GUID.GetHashCode();
        }

        /// <summary>
        /// Full plain-text rendering: one "DisplayName: value" line for each property that passes
        /// the Visibility.Always check, in name order. Empty values are skipped.
        /// </summary>
        public override string ToString() {
            string s = string.Empty;
            foreach (PropertyInfo lSortedPropertyInfo in from i in GetType().GetProperties() orderby i.Name select i) {
                PropertyInfo lPropertyInfo = lSortedPropertyInfo;
                if (!VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Always)) {
                    continue;
                }
                // A DualPropertyAttribute with a StringProperty switches output to that named
                // property, so both the value and the display name come from the string form.
                var dualProperty = lPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
                if (dualProperty != null) {
                    if (!string.IsNullOrEmpty(dualProperty.StringProperty)) {
                        lPropertyInfo = GetType().GetProperty(dualProperty.StringProperty);
                    }
                }

                // Uses the same 4000-character cap as the short summary.
                string value = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, this).ToString();
                if (!string.IsNullOrEmpty(value)) {
                    if (value.Length > 4000) {
                        value = value.Truncate(3997) + "...";
                    }

                    string lLine = lPropertyInfo.GetDisplayName() + ": " + value;

                    s += lLine + Environment.NewLine;
                }
            }
            return s;
        }

        /// <summary>
        /// HTML table form of ToString. It filters, redirects and truncates properties in the same
        /// way, encoding each row.
        /// </summary>
        public virtual string ToHtml() {
            string @string = string.Empty;
            @string += @"<table>";

            foreach (PropertyInfo lSortedPropertyInfo in
                from i in GetType().GetProperties() orderby i.Name select i) {
                PropertyInfo lPropertyInfo = lSortedPropertyInfo;
                DualPropertyAttribute lDualProperty;
                string lHTMLString = default(string),
                       lNormalString = default(string);
                if (!VisibilityAttribute.CheckForVisibility(lPropertyInfo, Visibility.Always)) {
                    continue;
                }
                lDualProperty = lPropertyInfo.GetCustomAttribute<DualPropertyAttribute>();
                if (lDualProperty != null) {
                    if (!string.IsNullOrEmpty(lDualProperty.StringProperty)) {
                        lPropertyInfo = GetType().GetProperty(lDualProperty.StringProperty);
                    }
                }

                lNormalString = TemplateEngineWrapper.GetFormattedValue(lPropertyInfo, this).ToString();
                if (!string.IsNullOrEmpty(lNormalString)) {
                    if (lNormalString.Length > 4000) {
                        lNormalString = lNormalString.Truncate(3997) + "...";
                    }
                    lHTMLString += "<tr><td>" + System.Net.WebUtility.HtmlEncode(lPropertyInfo.GetDisplayName()) + "</td><td>"
                                   + System.Net.WebUtility.HtmlEncode(lNormalString) + "</td></tr>";
                    @string += lHTMLString + Environment.NewLine;
                }
            }
            // When the originating sensor has a non-empty comment, a final encoded "Comment" row
            // is appended after the property rows.
            if ((DataOrigin != null)
                && !string.IsNullOrEmpty(DataOrigin.CommentAsString)) {
                @string += @"<tr><td>Comment</td><td>" + System.Net.WebUtility.HtmlEncode(DataOrigin.CommentAsString) + "</td></tr>";
            }

            @string += @"</table>";
            return @string;
        }

        /// <summary>
        /// Only resets Id to its unsaved default of -1. Status, times and GUID are left as they
        /// are.
        /// </summary>
        public virtual void CleanUp() {
            Id = -1;
        }
        #endregion

        #region ITypeDescriptorContext Members

        /// <summary>
        /// Holds the descriptor most recently made by CreatePropertyDescriptor. One instance keeps
        /// a single current descriptor, and the latest call wins.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual PropertyDescriptor CurrentPropertyDescriptor {
            get { return mCurrentPropertyDescriptor; }
            set { mCurrentPropertyDescriptor = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual IContainer Container {
            // Created lazily on first access, and the same Container is returned afterwards.
            get {
                if (mContainer == null) {
                    mContainer = new Container();
                }

                return mContainer;
            }
        }

        /// <summary>
        /// As the ITypeDescriptorContext instance, the data object reports itself.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual object Instance {
            get {
                return this;
            }
        }

        /// <summary>
        /// Change notification hooks for the type-descriptor context. The changed hook does
        /// nothing, and the changing hook below returns true, so every change is allowed.
        /// </summary>
        public virtual void OnComponentChanged() {
        }

        public virtual bool OnComponentChanging() {
            return true;
        }

        /// <summary>
        /// Returns whatever CreatePropertyDescriptor last stored. It is null until that method has
        /// been called.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual PropertyDescriptor PropertyDescriptor {
            get { return CurrentPropertyDescriptor; }
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Supplies no services: every request returns null.
        /// </summary>
        public virtual object GetService(Type pServiceType) {
            return null;
        }

        #endregion

        /// <summary>
        /// Builds a SensorDataPropertyDescriptor bound to this instance and also stores it as the
        /// current descriptor. Call it before consumers read PropertyDescriptor.
        /// </summary>
        public virtual PropertyDescriptor CreatePropertyDescriptor(PropertyInfo pInfo) {
            CurrentPropertyDescriptor = new SensorDataPropertyDescriptor(pInfo, this);
            return CurrentPropertyDescriptor;
        }
    }
}
