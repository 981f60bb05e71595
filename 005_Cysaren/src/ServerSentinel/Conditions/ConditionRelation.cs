/*
 * Compares one property of a sensor's data, read as a string, against the stored Value with a
 * chosen operator, and builds a readable description of that comparison. ActionRequiredInternal
 * fetches the property by reflection, may swap in a companion string property, turns DateTime
 * values into tick counts and passes the result to the static Evaluate. Evaluate handles the text,
 * numeric, regex and age operators but returns false for CHANGED and NOT_CHANGED. Those two are
 * decided in PropertyChangedEvaluation, which compares the current reading with a previous value
 * that the caller keeps between calls.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using Res = Cysaren.ServerSentinel.Properties.Resources;

namespace Cysaren.ServerSentinel.Conditions
{
    /// <summary>
    /// NHibernate joined-subclass mapping: this class has its own table, joined to the
    /// ConditionSensorData table through the Condition_Id key column.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(ConditionSensorData))]
    [Key(1, Column = "Condition_Id")]
    [DataContract]
    public class ConditionRelation : ConditionSensorData
    {
        private const string OperatorPropertyName = "Operator";
        private static readonly ILog Log = LogManager.GetLogger(typeof(ConditionRelation));
        /// <summary>
        /// New instances compare with NOT_EQUAL until another operator is set.
        /// </summary>
        private ConditionOperator mOperator = ConditionOperator.NOT_EQUAL;

        #region Properties

        /// <summary>
        /// EnumStringType stores the enum member name rather than its number, so renaming a
        /// ConditionOperator member changes how existing rows map.
        /// </summary>
        [Category("2 ConditionSensorData")]
        [Description("The operator that is used to compare PropertyName and Value.")]
        [Property(TypeType = typeof(EnumStringType<ConditionOperator>))]
        [TemplateEngineSource("Operator", "TemplateEngine_Group_Condition")]
        [TemplateEngineToolStripIcon("lesser16")]
        [DataMember]
        public virtual ConditionOperator Operator
        {
            get
            {
                return mOperator;
            }
            set
            {
                // Assigning the current operator again raises no change notification.
                if (mOperator != value)
                {
                    mOperator = value;
                    OnPropertyChanged(OperatorPropertyName);
                }
            }
        }

        #endregion

        #region Contstructors

        public ConditionRelation()
        { }

        #endregion

        #region Methods

        /// <summary>
        /// Only null, empty or a single space count as a missing property name here; they log a
        /// warning and return false, while any other blank string goes on to the reflection lookup.
        /// </summary>
        public override bool ActionRequiredInternal(Sensor pSensor, SensorData pSensorData)
        {
            switch (PropertyName)
            {
                case null:
                case "":
                case " ":
                    Log.WarnFormat(Res.iwq, Name, Id, pSensor.Name, pSensor.Id);
                    return false;
            }

            var tDsValue = ReflectiveAccess.GetProperty(pSensorData, PropertyName);
            var tHrValue = tDsValue;

            // tPropInfo is used for the attribute lookup and to raise a
            // ConditionEvaluationException when the property does not exist on the runtime type.
            var tPropInfo = pSensorData.GetType().GetProperty(PropertyName);
            if (tPropInfo == null)
                throw new ConditionEvaluationException(string.Format(CultureInfo.InvariantCulture, Res.iwa, PropertyName));

            var tDualAttr = tPropInfo.GetCustomAttribute<DualPropertyAttribute>();
            // When a DualPropertyAttribute names a non-empty StringProperty, the comparison uses
            // that property's string in place of the original value.
            if (!string.IsNullOrEmpty(tDualAttr != null ? tDualAttr.StringProperty : null))
                tHrValue = ReflectiveAccess.GetProperty(pSensorData, tDualAttr.StringProperty);

            // The type test uses PropertyName, but the parsed text may come from the dual
            // property. Its text is parsed in the current culture and turned into ticks, so
            // YOUNGER and OLDER receive the whole number they expect.
            if (ReflectiveAccess.GetPropertyType(pSensorData, PropertyName) == typeof(DateTime))
                return Evaluate(Operator, DateTime.Parse(tHrValue, CultureInfo.CurrentCulture).Ticks.ToString(NumberFormatInfo.CurrentInfo), Value);

            return Evaluate(Operator, tHrValue, Value);
        }

        /// <summary>
        /// Both inputs must be non-null or ArgumentNullException is thrown. Text comparisons use
        /// the current culture and ignore case, so "OK" EQUAL "ok" is true.
        /// </summary>
        public static bool Evaluate(ConditionOperator pConditionOperator, string pPropertyValue, string pValue)
        {
            if (pPropertyValue == null)
                throw new ArgumentNullException(Res.iws);
            if (pValue == null)
                throw new ArgumentNullException(Res.ji);

            Log.DebugFormat(Res.iwd, pPropertyValue, pConditionOperator, pValue);

            switch (pConditionOperator)
            {
                case ConditionOperator.CONTAINS:
                    return pPropertyValue.Contains(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.NOT_CONTAINS:
                    return !pPropertyValue.Contains(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.EQUAL:
                    return pPropertyValue.Equals(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.NOT_EQUAL:
                    return !pPropertyValue.Equals(pValue, StringComparison.CurrentCultureIgnoreCase);
                case ConditionOperator.GREATER:
                case ConditionOperator.GREATER_EQUAL:
                case ConditionOperator.LESSER:
                case ConditionOperator.LESSER_EQUAL:
                    // Both sides are parsed as doubles in the current culture, and an empty Value
                    // counts as 0. For example, "12.5" GREATER "10" parses to 12.5 and 10 and
                    // returns true. Parse errors and overflow are logged and give false instead of
                    // throwing.
                    try
                    {
                        double tDo = double.Parse(pPropertyValue, CultureInfo.CurrentCulture);
                        double tDv = string.IsNullOrEmpty(pValue) ? 0 : double.Parse(pValue, CultureInfo.CurrentCulture);

                        return CompareNumbers(pConditionOperator, tDo, tDv);
                    }
                    catch (FormatException tFex)
                    {
                        Log.ErrorFormat(Res.iwk, pPropertyValue, pValue, tFex.Message);
                        return false;
                    }
                    catch (OverflowException tOex)
                    {
                        Log.ErrorFormat(Res.iwb, pPropertyValue, pValue, tOex.Message);
                        return false;
                    }

                // An invalid pattern makes the Regex constructor throw ArgumentException, which
                // this method does not catch.
                case ConditionOperator.MATCHES_REGEX:
                    return MatchesRegex(pPropertyValue, pValue);
                // Both strings must parse as long tick counts, or the result is false. A Value
                // longer than 365 days is read as an absolute date, and the property must lie
                // before it. A shorter Value is read as an age limit. Example: Value 36000000000
                // ticks is one hour, so a property 30 minutes old gives DateTime.Now minus
                // property equal to 30 minutes, which is under one hour, and the result is true.
                case ConditionOperator.YOUNGER:
                    long tDateValYoung;
                    if (long.TryParse(pValue, out tDateValYoung))
                    {
                        long tDateValProperty;
                        if (long.TryParse(pPropertyValue, out tDateValProperty))
                        {
                            var tTimeSpan = new TimeSpan(tDateValYoung);
                            switch (tTimeSpan.TotalDays > 365)
                            {
                                case true:
                                    if (new DateTime(tDateValProperty) < new DateTime(tDateValYoung))
                                        return true;
                                    break;
                                case false:
                                    if (DateTime.Now - new DateTime(tDateValProperty) < new TimeSpan(tDateValYoung))
                                        return true;
                                    break;
                            }
                        }
                    }
                    return false;
                // Mirrors YOUNGER. Above 365 days, the property must be at or after the absolute
                // date. Otherwise its age, measured against local DateTime.Now, must exceed the
                // span.
                case ConditionOperator.OLDER:
                    long tDateValOlder;
                    if (long.TryParse(pValue, out tDateValOlder))
                    {
                        long tDateValProperty;
                        if (long.TryParse(pPropertyValue, out tDateValProperty))
                        {
                            var tTimeSpan = new TimeSpan(tDateValOlder);
                            switch (tTimeSpan.TotalDays > 365)
                            {
                                case true:
                                    if (new DateTime(tDateValProperty) >= new DateTime(tDateValOlder))
                                        return true;
                                    break;
                                case false:
                                    if (DateTime.Now - new DateTime(tDateValProperty) > new TimeSpan(tDateValOlder))
                                        return true;
                                    break;
                            }
                        }
                    }
                    return false;
                case ConditionOperator.CHANGED:
                // These operators need the previous reading, so this method always reports false
                // for them.
                case ConditionOperator.NOT_CHANGED:
                    return false;
                default:
                    Log.WarnFormat(Res.iwh, pConditionOperator);
                    return false;
            }
        }

        /// <summary>
        /// Only the four relational operators reach this method; any other value throws
        /// ArgumentException.
        /// </summary>
        private static bool CompareNumbers(ConditionOperator pOperator, double pLeft, double pRight)
        {
            switch (pOperator)
            {
                case ConditionOperator.GREATER:
                    return pLeft > pRight;
                case ConditionOperator.GREATER_EQUAL:
                    return pLeft >= pRight;
                case ConditionOperator.LESSER:
                    return pLeft < pRight;
                case ConditionOperator.LESSER_EQUAL:
                    return pLeft <= pRight;
                default:
                    throw new ArgumentException(Res.iwj);
            }
        }

        private static bool MatchesRegex(string pInput, string pPattern)
        {
            // A new Regex is built on every call. Match searches the whole input, so an unanchored
            // pattern such as "err" matches "Server error".
            var tRegex = new Regex(pPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            return tRegex.Match(pInput).Success;
        }

        /// <summary>
        /// Builds the property caption and the operator caption, then appends the value, except for
        /// CHANGED and NOT_CHANGED, which return early with no value. The result goes into pMessage
        /// at placeholder {1}.
        /// </summary>
        public override string GetHumanReadableDescription(string pMessage, Type pSensorDataType)
        {
            if (pSensorDataType == null)
                throw new ArgumentNullException(Res.iwu);

            try
            {
                var tPropInfo = pSensorDataType.GetProperty(PropertyName);

                string tDScaption = tPropInfo.GetDisplayName();
                string tOperatorCaption = Operator.GetDisplayName();

                string tDVoperator = string.Format(CultureInfo.CurrentCulture, Res.iws, tDScaption, tOperatorCaption);

                if (Operator == ConditionOperator.CHANGED)
                {
                    tDVoperator = Res.fl + tDScaption + Res.bga + Res.iwr + Res.fl;
                    return Res.fl + tDVoperator + Res.fl;
                }

                if (Operator == ConditionOperator.NOT_CHANGED)
                {
                    tDVoperator = Res.fl + tDScaption + Res.bga + ConditionOperatorResources.NOT_CHANGED_DisplayName + Res.fl;
                    return Res.fl + tDVoperator + Res.fl;
                }

                // This formatted value is used for non-DateTime properties and for DateTime values
                // that are not tick counts.
                string tHvalue = TemplateEngineWrapper.GetFormattedValue(tPropInfo, Value, true).ToString();

                long tDvalue;

                // A numeric Value on a DateTime property is shown as a span in its largest
                // non-zero unit only. For example, 36000000000 ticks has 0 days, so it shows as 1
                // hour. A day and a half shows as 1 day, and the hours are dropped.
                if (tPropInfo.PropertyType == typeof(DateTime))
                {
                    if (long.TryParse(Value, out tDvalue))
                    {
                        var tTimespan = new TimeSpan(tDvalue);
                        if (tTimespan.Days != 0)
                            tDVoperator += string.Format(CultureInfo.CurrentCulture, Res.jc, Res.jeq, tTimespan.Days, TimeSpanUnit.Days.GetDisplayName());
                        else if (tTimespan.Hours != 0)
                            tDVoperator += string.Format(CultureInfo.CurrentCulture, Res.jc, Res.jeq, tTimespan.Hours, TimeSpanUnit.Hours.GetDisplayName());
                        else if (tTimespan.Minutes != 0)
                            tDVoperator += string.Format(CultureInfo.CurrentCulture, Res.jc, Res.jeq, tTimespan.Minutes, TimeSpanUnit.Minutes.GetDisplayName());
                        else
                            tDVoperator += string.Format(CultureInfo.CurrentCulture, Res.jc, Res.jeq, tTimespan.Seconds, TimeSpanUnit.Seconds.GetDisplayName());
                    }
                    else
                        tDVoperator += tHvalue;
                }
                else
                    tDVoperator += tHvalue;

                return string.Format(CultureInfo.CurrentCulture, pMessage, string.Empty, tDVoperator);
            }
            catch (AmbiguousMatchException e)
            {
                // A name that matches several properties on the type, for example one hidden with
                // new, is logged and yields an empty description.
                Log.ErrorFormat(Res.iwg, PropertyName, pSensorDataType, e);
                return string.Empty;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Returns null when the operator is neither CHANGED nor NOT_CHANGED, or when comparing
        /// fails. pLastValue is state owned by the caller, and this method overwrites it with the
        /// current reading so the next call compares against it. When pLastValue is null, it is
        /// first loaded from the last persisted sensor data. A failed load is logged and gives
        /// false.
        /// </summary>
        protected override bool? PropertyChangedEvaluation(Sensor pSensor, ref string pLastValue)
        {
            if (Operator != ConditionOperator.CHANGED && Operator != ConditionOperator.NOT_CHANGED)
                return null;

            if (pLastValue == null)
            {
                try
                {
                    // The SessionAccess lock wraps the whole session, so the database read for the
                    // previous value never runs outside it.
                    using (var tSa = WatchConfig.Instance.SessionAccess.Lock)
                    using (var tSession = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (var tTx = tSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                        {
                            var tOldDataset = pSensor.GetLastPersistedSensorData(tSession, 1);
                            // Only the first persisted record is read; an empty result throws here
                            // and ends in the catch block below.
                            pLastValue = ReflectiveAccess.GetProperty(tOldDataset[0], PropertyName);
                            tSession.Transaction.Commit();
                        }
                        tSession.Close();
                    }
                }
                catch (Exception tEx)
                {
                    Log.Error(Res.iwf, tEx);
                    return false;
                }
            }

            try
            {
                var tHrNewValue = ReflectiveAccess.GetProperty(pSensor.SensorData, PropertyName);

                // DateTime readings are compared as ticks, so two strings for the same instant
                // count as equal. pLastValue still keeps the readable string rather than the
                // ticks.
                if (ReflectiveAccess.GetPropertyType(pSensor.SensorData, PropertyName) == typeof(DateTime))
                {
                    var tNewDate = DateTime.Parse(tHrNewValue, CultureInfo.CurrentCulture).Ticks.ToString(CultureInfo.CurrentCulture);
                    var tOldDate = DateTime.Parse(pLastValue, CultureInfo.CurrentCulture).Ticks.ToString(CultureInfo.CurrentCulture);

                    var tRetval = Evaluate(ConditionOperator.EQUAL, tNewDate, tOldDate);

                    pLastValue = tHrNewValue;

                    if (Operator == ConditionOperator.CHANGED)
                        return !tRetval;

                    return tRetval;
                }
                else
                {
                    var tRetval = Evaluate(ConditionOperator.EQUAL, tHrNewValue, pLastValue);

                    pLastValue = tHrNewValue;

                    // CHANGED is true when the values differ; NOT_CHANGED returns the equality
                    // result unchanged.
                    if (Operator == ConditionOperator.CHANGED)
                        return !tRetval;

                    return tRetval;
                }
            }
            catch (Exception)
            {
                // If parsing fails before pLastValue is reassigned, it keeps the older value for
                // the next call.
                return null;
            }
        }

        #endregion

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, Res.iwc, PropertyName, Operator, Value);
        }

        /// <summary>
        /// Determines whether this instance is modified.
        /// </summary>
        /// <param name="pOldCondition">The old condition used to compare.</param>
        public virtual bool IsModified(ConditionRelation pOldCondition)
        {
            // The base comparison of the shared fields runs first; the operator is checked only if
            // those fields match.
            if (base.IsModified(pOldCondition))
                return true;

            if (!Operator.Equals(pOldCondition.Operator))
                return true;

            return false;
        }
    }
}
