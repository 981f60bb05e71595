/*
 * Decides whether a sensor property is changing fast enough to need action. It divides the
 * difference between the sensor's current reading and an older persisted reading of the same
 * property by the seconds between their check times. The older reading is fetched through an
 * NHibernate session opened under the session access lock. Both property values are then read
 * reflectively as strings and parsed, and the per-second rate is compared with the Value threshold
 * according to Operator. A null property name, no history, a near-zero time gap or unparsable text
 * each yield false.
 */
using System;
using System.Data;
using System.ComponentModel;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Sensors;
using Jam.Diagnostics.Logging;
using System.Collections.Generic;
using NHibernate.Type;
using Cysaren.DataModel.Utils;
using System.Globalization;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Conditions
{
    public class ConditionDerivation : ConditionSensorData
    {
        #region Properties
        private static readonly ILog mLog = LogManager.GetLogger(typeof(ConditionDerivation));
        /// <summary>
        /// How many records back the older reading lies. The query asks for 1 + CountDelta records,
        /// so 0 fetches one record and 2 fetches up to three.
        /// </summary>
        private int mCountDelta;
        private ConditionDerivationOperator mOperator;

        [Property()]
        public virtual int CountDelta
        {
            get { return mCountDelta; }
            set { mCountDelta = value; }
        }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        /// <value>The operator.</value>
        [Category("2 ConditionSensorData")]
        [Description("The operator that is used to compare PropertyName and Value.")]
        [Property(TypeType = typeof(EnumStringType<ConditionDerivationOperator>))]
        public virtual ConditionDerivationOperator Operator
        {
            get { return mOperator; }
            set { mOperator = value; }
        }
        #endregion

        #region Overrides of Condition
        public override bool ActionRequired(Sensor pSensor, ConditionEventArgs pConditionEventArgs)
        {
            // pSensor is mandatory!
            if (pSensor == null)
                throw new ArgumentNullException("pSensor");

            // Avoid Property Exceptions by simply logging them
            var safePropertyName = PropertyName;

            // A null property name cannot be read from the sensor data, so the condition is logged
            // and treated as not met instead of failing in reflective access.
            if (null == safePropertyName)
            {
                mLog.WarnFormat("The condition with description:{0}({1}) is does not have a safe property name on the sensor with description:{2}({3})",
                    Name, Id, pSensor.Name, pSensor.Id);
                return false;
            }

            List<SensorData> lSensorData;

            // The lock is taken before the session opens. By the nesting of the using blocks it is
            // released only after the session is disposed, so other holders of the same lock
            // cannot interleave with this query.
            using (var lLock = WatchConfig.Instance.SessionAccess.Lock)
            using (var lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                using (var lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    lSensorData = pSensor.GetLastPersistedSensorData(lSession, 1 + CountDelta);
                    lSession.Transaction.Commit();
                }
                lSession.Close();
            }

            // Without persisted history there is no earlier point to derive from, so no action is
            // required.
            if ((null == lSensorData) || (0 == lSensorData.Count))
                return false;

            mLog.InfoFormat("Evaluating derivation operator:{0} with property name:{1} and value:{2}", Operator, PropertyName, Value);
            // The last element of the returned list serves as the earlier reading. For example,
            // check times 15 s apart give 15000 ms below.
            var lOldestSensorData = lSensorData[lSensorData.Count - 1];
            // The current reading is the sensor's in-memory data, not one of the persisted
            // records, so the two points can differ even when CountDelta is 0.
            var lCurrentSensorData = pSensor.SensorData;
            var lTimeDeltaMilliseconds = (lCurrentSensorData.CheckTime - lOldestSensorData.CheckTime).TotalMilliseconds;
            var lPropertyValueStringObject = ReflectiveAccess.GetProperty(lOldestSensorData, PropertyName);
            var lPropertyValueString = ReflectiveAccess.GetProperty(lCurrentSensorData, PropertyName);
            double lPropertyValueStringObjectDouble;
            double lPropertyValueStringDouble;
            bool lResult;
            
            try
            {
                // Values are parsed with the current culture, so the decimal separator in stored
                // property text and in Value must match the machine's culture. For example, "1.5"
                // and "1,5" are read differently.
                lPropertyValueStringObjectDouble = double.Parse(lPropertyValueStringObject, System.Globalization.CultureInfo.CurrentCulture);
                lPropertyValueStringDouble = double.Parse(lPropertyValueString, System.Globalization.CultureInfo.CurrentCulture);
                var lThresholdValueDouble = double.Parse(Value, System.Globalization.CultureInfo.CurrentCulture);
                var lTimeDeltaS = lTimeDeltaMilliseconds / 1000d;

                // Gaps under one millisecond are rejected, so the rate is never divided by a zero
                // or near-zero interval.
                if (Math.Abs(lTimeDeltaS) < 0.001)
                {
                    mLog.InfoFormat("Time delta(s):{0}.", lTimeDeltaS);
                    lResult = false;
                } else
                {
                    // The property values have to have the same Sensor instance to make sense!
                    var lRate = (lPropertyValueStringDouble - lPropertyValueStringObjectDouble)/lTimeDeltaS;

                    switch (Operator)
                    {
                        case ConditionDerivationOperator.RISING:
                            // With a threshold of 1.5, RISING is met by the rate of 2 above.
                            lResult = lRate > lThresholdValueDouble;
                            break;
                        case ConditionDerivationOperator.FALLING:
                            lResult = lRate < lThresholdValueDouble;
                            break;
                        case ConditionDerivationOperator.CHANGING:
                            // CHANGING ignores direction. A rate of -2 against a threshold of 1.5
                            // or -1.5 compares 2 > 1.5 and is met.
                            lResult = Math.Abs(lRate) > Math.Abs(lThresholdValueDouble);
                            break;
                        default:
                            mLog.WarnFormat("Invalid or unsupported operator:{0}. Defaulting to false", Operator);
                            lResult = false;
                            break;
                    }
                }
            }
            catch (FormatException fe)
            {
                // Only parse and overflow failures are caught here. They are logged with the
                // sensor, and the condition counts as not met.
                mLog.ErrorFormat("Failure to compare data in Condition:{0} from Sensor:{1}({2}): {3}", Id, pSensor.Name, pSensor.Id, fe.Message);
                lResult = false;
            }
            catch (OverflowException oe)
            {
                mLog.ErrorFormat("Failure to compare data in Condition:{0} from Sensor:{1}({2}): {3}", Id, pSensor.Name, pSensor.Id, oe.Message);
                lResult = false;
            }

            return lResult;
        }
        #endregion
    }
}
