/*
 * Collects static sensor helpers backed by NHibernate sessions and localized resources. Reflection
 * results are cached per type so repeated calls skip the property scan. The last-check query fills
 * its caller's ref arguments only when a matching row exists. Notification items are saved with
 * Hibernate failures logged rather than thrown, and check intervals in milliseconds are turned
 * into culture-formatted text that shows only the largest nonzero unit and those below it.
 */
using Cysaren.ExtensionMethods;
using System;
using System.Data;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;
using NHibernate;
using NHibernate.Criterion;
using Cysaren.ServerSentinel;

using Properties = Cysaren.ServerSentinel.Properties;

namespace Cysaren.DataModel.Sensors
{
    public static class SensorHelper
    {
        private static ConcurrentDictionary<Type, IList<PropertyInfo>> _shortSensorProperties;

        private static ConcurrentDictionary<Type, IList<PropertyInfo>> shortSensorProperties
        {
            get
            {
                // The dictionary is created on first access and kept in the backing field for
                // later calls.
                return _shortSensorProperties = (_shortSensorProperties ?? new ConcurrentDictionary<Type, IList<PropertyInfo>>());
            }
        }

        public static IList<PropertyInfo> GetShortSensorProperties(Type pType)
        {
            // The property list is computed once per type and cached: public properties passing
            // IsAttributeDefined for ImportantPropertyAttribute (with true passed), sorted by
            // name.
            return shortSensorProperties.GetOrAdd(pType, i => i.GetProperties().Where(x => x.IsAttributeDefined<ImportantPropertyAttribute>(true)).OrderBy(x => x.Name).ToList());
        }

        internal static readonly ILog Log = LogManager.GetLogger(typeof(SensorHelper));

        /// <summary>Gets the template variable for the short sensor HTML.</summary>
        /// <value>The template variable for the short sensor HTML.</value>
        public static string SensorShortHTMLVariableName
        {
            get
            {
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + "Jam.Sensors.SensorShortHTML" + TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        /// <summary>Gets the template variable for the sensor HTML.</summary>
        /// <value>The template variable for the sensor HTML.</value>
        public static string HTMLVariableName
        {
            get
            {
                return TemplateEngineWrapper.TemplateEngine.VariableMarkerBegin + "Jam.Sensors.SensorHTML" + TemplateEngineWrapper.TemplateEngine.VariableMarkerEnd;
            }
        }

        /// <summary>
        /// Returns false and leaves both ref arguments untouched when the sensor is not Activated
        /// or has no data rows; returns true after overwriting them with the newest row's values.
        /// </summary>
        public static bool DetermineLastCheckTimeAndStatus(ISession pSession, Cysaren.ServerSentinel.Sensors.Sensor pSensor, ref DateTime pLastCheckTime, ref SensorStatus? pLastStatus)
        {
            if (pSensor.State != Cysaren.ServerSentinel.Sensors.SensorState.Activated)
            {
                return false;
            }

            object[] lCheckAndStatFlag = null;

            // Start tick for the elapsed milliseconds reported in the debug log below.
            int startTime = Environment.TickCount;

            using (ITransaction trans = pSession.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                // Projects CheckTime and StatusFlag of this sensor's rows, newest CheckTime first,
                // keeping one row; the projection comes back as an object array in select order.
                lCheckAndStatFlag =
                    pSession.QueryDataFor(pSensor).Select(
                        d => d.CheckTime, d => d.StatusFlag
                    )
                    .Where(d => d.DataOrigin.Id == pSensor.Id).OrderBy(d => d.CheckTime).Desc
                    .Take(1).SingleOrDefault<object[]>();

                if (lCheckAndStatFlag != null)
                {
                    // Index 0 is CheckTime and index 1 is StatusFlag, matching the order of the
                    // Select projections.
                    pLastCheckTime = (DateTime)lCheckAndStatFlag[0];
                    pLastStatus = (SensorStatus)lCheckAndStatFlag[1];
                }
            }
            if (Log.DebugEnabled)
                Log.DebugFormat("Determined last sensor status and check time for '{0}' in {1} ms.", pSensor.Name, Environment.TickCount - startTime);

            return lCheckAndStatFlag != null;
        }

        public static void HandleActionNotificationItem(Cysaren.ServerSentinel.Actions.Action pAction)
        {
            // Actions without a notification item need nothing saved.
            if (pAction.NotificationItem == null)
            {
                return;
            }

            var notificationItem = pAction.NotificationItem;

            try
            {
                notificationItem.Save();
            }
            catch (NHibernate.HibernateException e)
            {
                // The failure is only logged, so callers continue as if the save had happened.
                Log.ErrorFormat("Unable to add notification message '{1}' ({0}) to the local database because of an exception. Error: {2}",
                  notificationItem.NotificationMessage, notificationItem.Id, e.Message);
                Log.Debug(e.StackTrace);
            }
        }

        /// <summary>
        /// Returns an empty string for null or for any value that is not a boxed long, since only
        /// that passes the long? test (a boxed int fails it).
        /// </summary>
        public static string FormatCheckInterval(object pValue)
        {
            string formattedString = string.Empty;

            if (pValue is long?)
            {
                long? lngValue = (long?)pValue;

                if (!lngValue.HasValue)
                {
                    return string.Empty;
                }

                // Negative intervals mean the sensor is not checked and get the dedicated text
                // instead of a duration.
                if (lngValue < 0)
                {
                    return Properties.Resources.SensorCheckIntervalNoCheck;
                }

                // Example: 3,725,000 ms gives 1 hour, 2 minutes, 5 seconds, so the hours branch
                // formats 1, 2 and 5.
                TimeSpan lCheckIntervalTimeSpan = TimeSpan.FromMilliseconds((double)lngValue);

                // Branches pick the largest nonzero unit; leftover milliseconds are dropped once
                // seconds are shown, so 1,500 ms prints as 1 second.
                if (lCheckIntervalTimeSpan.Days > 0)
                {
                    formattedString = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SensorCheckIntervalDHMSFormat,
                                                     lCheckIntervalTimeSpan.Days, lCheckIntervalTimeSpan.Hours, lCheckIntervalTimeSpan.Minutes, lCheckIntervalTimeSpan.Seconds);
                }
                else if (lCheckIntervalTimeSpan.Hours > 0)
                {
                    formattedString = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SensorCheckIntervalHMSFormat,
                                                     lCheckIntervalTimeSpan.Hours, lCheckIntervalTimeSpan.Minutes, lCheckIntervalTimeSpan.Seconds);
                }
                else if (lCheckIntervalTimeSpan.Minutes > 0)
                {
                    formattedString = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SensorCheckIntervalMSFormat,
                                                     lCheckIntervalTimeSpan.Minutes, lCheckIntervalTimeSpan.Seconds);
                }
                else if (lCheckIntervalTimeSpan.Seconds > 0)
                {
                    formattedString = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SensorCheckIntervalSFormat,
                                                     lCheckIntervalTimeSpan.Seconds);
                }
                else
                {
                    // Reached for 0 to 999 ms, where the raw millisecond value is printed, so 0
                    // formats as 0 milliseconds.
                    formattedString = string.Format(CultureInfo.CurrentCulture, Properties.Resources.SensorCheckIntervalMSECFormat,
                                                     lngValue);
                }
            }

            return formattedString;
        }
    }
}
