/*
 * Turns sensor status into a signal light colour and writes that colour to every connected signal
 * light device. Sensor guids are sorted into three static sets by status. Repository changes,
 * sensor status events and settings changes each update those sets, then recompute the light state
 * and push it. Register wires up these three sources, and attaches the status handler only while
 * the signal light notification setting is on. The sets are guarded by s_lock, and the colour is
 * derived from them in GetSignalLightState.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Events;
using Cysaren.ServerSentinel.Notification;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.DataModel.Service;
using Jam;
using Jam.Diagnostics.Logging;
using Cysaren.DataModel;

namespace Cysaren.ServerSentinel
{
    public static class SignalLightSensorStatusChangedHandler
    {
        #region Private fields
        private static readonly ILog s_logger = LogManager.GetLogger(typeof (SignalLightSensorStatusChangedHandler));
        /// <summary>
        /// The three sets hold sensor guids by last known status: OK in s_normalSensors, WARNING in
        /// s_inactiveSensors and ERROR in s_failedSensors. HandleSensorStatusChanged moves guids
        /// between them.
        /// </summary>
        private static readonly ISet<Guid> s_normalSensors = new HashSet<Guid>();
        private static readonly ISet<Guid> s_inactiveSensors = new HashSet<Guid>();
        private static readonly ISet<Guid> s_failedSensors = new HashSet<Guid>();
        /// <summary>
        /// Guards the three sets. Monitor locks are re-entrant, so a method already holding it can
        /// call HandleSensorStatusChanged and GetSignalLightState, which lock it again.
        /// </summary>
        private static readonly object s_lock = new object();
        /// <summary>
        /// Records whether StatusChangedNotifier_OnStatusChanged is attached, so
        /// HandleDeactivateSignalLight attaches the handler only when it is not attached and
        /// detaches it only when it is.
        /// </summary>
        private static bool s_signalLightNotificationRegistered;
        #endregion
        #region Public methods
        /// <summary>
        /// Subscribes to repository changes and settings changes in every case, but to sensor
        /// status events only when signal light notification is already enabled. Later toggles of
        /// that setting are handled through General_OnPropertyChanged.
        /// </summary>
        public static void Register()
        {
            string logAndNotifyClearMessage = null;
            // Sensor repository changed
            EventAggregator.Instance.SensorRepositoryChangedEvent.Subscribe(SensorRepository_Changed, false);
            if (Settings.Service.General.SignalLightNotification)
            {
                StatusChangedNotifier.StatusChanged += StatusChangedNotifier_OnStatusChanged;
                s_signalLightNotificationRegistered = true;
            }
            // Reset signal lights when running as service
            if (JamUtilsCore.IsService)
            {
                // The doubled braces survive this first format as a literal {0}, which DebugFormat
                // in ClearSignalLight later fills with each device's serial number. The result
                // reads "...(SN: {0}) status to clear because of service start."
                logAndNotifyClearMessage =
                    string.Format(CultureInfo.InvariantCulture,
                        "Set signal light device (SN: {{0}}) status to {0} because of service start.",
                        (AmpelStates.Clear).ToString().ToLowerInvariant());
                ClearSignalLight(logAndNotifyClearMessage);
            }
            // Service notification settings changed
            Settings.Service.General.PropertyChanged += General_OnPropertyChanged;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Sets every signal light device found to the given state, whatever that state is. A
        /// failure on one device is logged, written to the registry and, outside service mode,
        /// shown in a message box; the loop then continues with the next device.
        /// </summary>
        private static void ClearSignalLight(AmpelStates state, string logMessage)
        {
            var list = ClewareApi.Instance.GetDevices<SignalLightDevice>().ToList();
            // With no devices attached, nothing is set or logged.
            if (!list.Any()) return;
            foreach (var device in list)
            {
                try
                {
                    device.State = state;
                    s_logger.DebugFormat(logMessage, device.SerialNumber);
                }
                catch (ClewareException ex)
                {
                    s_logger.Error(Properties.Resources.abq.FormatString(device.SerialNumber), ex);
                    ErrorReport.WriteErrorToRegistry(Properties.Resources.abq.FormatString(device.SerialNumber), ex);
                    if (!WatchConfig.IsService)
                        Jam.Forms.ErrorMessageBox.Show(Properties.Resources.abq.FormatString(device.SerialNumber) + Environment.NewLine + ex.Message);
                }
            }
        }
        /// <summary>
        /// Shortcut that sets every device to AmpelStates.Clear.
        /// </summary>
        private static void ClearSignalLight(string logMessage)
        {
            ClearSignalLight(AmpelStates.Clear, logMessage);
        }
        /// <summary>
        /// Keeps the sets in step with the repository. Added sensors are classified by their stored
        /// last status, and deleted sensors are removed from every set.
        /// </summary>
        private static void SensorRepository_Changed(SensorRepositoryChangedEventArgs e)
        {
            string logMessage = null;
            switch (e.Action)
            {
                case RepositoryChangedAction.Add:
                    {
                        var sensorsCopy = e.Items.ToList();
                        // Status information is fetched once for the whole batch and then looked
                        // up per sensor. Passing null as the old status makes
                        // HandleSensorStatusChanged remove the guid from all sets before adding it
                        // under its current status.
                        var sensorStatusDictionary = WatchConfig.Instance.SensorRepository.GetStatusInformation(sensorsCopy);
                        foreach (var condSensor in sensorsCopy)
                        {
                            HandleSensorStatusChanged(
                                condSensor, 
                                null, 
                                sensorStatusDictionary[condSensor].LastStatus);
                        }
                    }
                    break;
                case RepositoryChangedAction.Delete:
                    foreach (var sensor in e.Items)
                    {
                        // Null for both statuses removes the guid from every set and adds it to
                        // none, so a deleted sensor no longer affects the colour.
                        HandleSensorStatusChanged(sensor, null, null);
                    }
                    break;
            }
            // While notification is enabled, the light is recomputed after any repository change,
            // including actions not handled above.
            if (!Settings.Service.General.SignalLightNotification)
                return;
            var state = GetSignalLightState();
            logMessage =
                string.Format(CultureInfo.InvariantCulture,
                    "Set signal light device (SN: {{0}}) status to {0} because sensor was added/deleted.", state.ToString().ToLowerInvariant());
            ClearSignalLight(state, logMessage);
        }
        /// <summary>
        /// The enable/disable switch is handled by HandleDeactivateSignalLight, and a change of the
        /// selected sensor list by HandleActivateSignalLight; other property names are ignored.
        /// </summary>
        private static void General_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals(e.PropertyName, "SignalLightNotification"))
            {
                HandleDeactivateSignalLight();
            }
            else if (string.Equals(e.PropertyName, "SensorsForSignalLight"))
            {
                HandleActivateSignalLight();
            }
        }
        /// <summary>
        /// Handles both directions of the SignalLightNotification setting. It acts only when the
        /// attached flag disagrees with the setting, so repeated notifications carrying the same
        /// value do nothing.
        /// </summary>
        private static void HandleDeactivateSignalLight()
        {
            if (Settings.Service.General.SignalLightNotification)
            {
                // Signal light notification was activated
                if (!s_signalLightNotificationRegistered)
                {
                    StatusChangedNotifier.StatusChanged += StatusChangedNotifier_OnStatusChanged;
                    s_signalLightNotificationRegistered = true;
                    // Tracked sensors are refreshed with their current last status, since status
                    // events were not received while notification was disabled.
                    lock (s_lock)
                    {
                        // A copy is taken because HandleSensorStatusChanged changes the sets while
                        // the loop runs, which would break enumeration of the live sets.
                        var trackedSensors = s_normalSensors.Concat(s_inactiveSensors).Concat(s_failedSensors).ToList();
                        foreach (var guid in trackedSensors)
                        {
                            var sensorInstance = ((IRepository<Sensor>)WatchConfig.Instance.SensorRepository)[guid];
                            HandleSensorStatusChanged(sensorInstance, null, sensorInstance.LastStatus);
                        }
                    }
                    var state = GetSignalLightState();
                    var logMessage =
                        string.Format(CultureInfo.InvariantCulture,
                            "Set signal light device (SN: {{0}}) status to {0} because global signal light notification was enabled.", state.ToString().ToLowerInvariant());
                    ClearSignalLight(state, logMessage);
                }
            }
            else
            {
                if (s_signalLightNotificationRegistered)
                {
                    // The sets are left as they are while notification is disabled; they are
                    // refreshed from the repository when the setting is turned on again.
                    StatusChangedNotifier.StatusChanged -= StatusChangedNotifier_OnStatusChanged;
                    var logMessage =
                        string.Format(CultureInfo.InvariantCulture,
                            "Set signal light device (SN: {{0}}) status to {0} because global signal light notification was disabled.", (AmpelStates.Clear).ToString().ToLowerInvariant());
                    ClearSignalLight(logMessage);
                    s_signalLightNotificationRegistered = false;
                }
            }
        }
        /// <summary>
        /// Brings the tracked sets in line with the selected sensor list. Guids no longer selected
        /// are dropped, newly selected ones are classified by their current last status, and the
        /// light is set again. For example, with selection {A, B} and tracked {A, C}, C is dropped,
        /// A is kept and B is added under its last status.
        /// </summary>
        private static void HandleActivateSignalLight()
        {
            string logMessage = null;
            // In AllSensors mode every sensor is tracked regardless of the list, so there is
            // nothing to prune or add.
            if (!Settings.Service.General.SignalLightNotification ||
                Settings.Service.General.SignalLightNotificationMode == GlobalNotificationMode.AllSensors)
                return;

            lock (s_lock)
            {
                var sensorsForSignalLight = Settings.Service.General.SensorsForSignalLight;
                s_normalSensors.Remove(guid => !sensorsForSignalLight.Contains(guid));
                s_inactiveSensors.Remove(guid => !sensorsForSignalLight.Contains(guid));
                s_failedSensors.Remove(guid => !sensorsForSignalLight.Contains(guid));
                // Only selected guids missing from all three sets are looked up; guids already
                // tracked keep their set.
                foreach (var sensor in sensorsForSignalLight.Where(guid =>
                        !s_normalSensors.Contains(guid) &&
                        !s_inactiveSensors.Contains(guid) &&
                        !s_failedSensors.Contains(guid)))
                {
                    var sensorInstance = ((IRepository<Sensor>)WatchConfig.Instance.SensorRepository)[sensor];
                    HandleSensorStatusChanged(sensorInstance, null, sensorInstance.LastStatus);
                }
                var state = GetSignalLightState();
                logMessage =
                    string.Format(CultureInfo.InvariantCulture,
                        "Set signal light device (SN: {{0}}) status to {0} because configured sensors changed.", state.ToString().ToLowerInvariant());
                ClearSignalLight(state, logMessage);
            }
        }
        /// <summary>
        /// Synchronized on a static method locks on the type, so status events arriving on several
        /// threads are handled one at a time, each ending with the device write.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void StatusChangedNotifier_OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            string logMessage = null;
            // The setting is checked on each event as well, so no sets or devices change while
            // notification is off.
            if (!Settings.Service.General.SignalLightNotification)
                return;
            HandleSensorStatusChanged(e.Sensor, e.OldStatus, e.NewStatus);
            var state = GetSignalLightState();
            logMessage =
                string.Format(CultureInfo.InvariantCulture,
                    "Sensor '{0}' (ID: {1}) set signal light device (SN: {{0}}) status to {2}.", e.Sensor.Name, e.Sensor.Id,
                    state.ToString().ToLowerInvariant());
            ClearSignalLight(state, logMessage);
        }
        /// <summary>
        /// Moves a sensor's guid from the set for its old status to the set for its new one. A null
        /// old status means the previous set is unknown, so the guid is removed from all three; a
        /// null new status leaves it in none.
        /// </summary>
        private static void HandleSensorStatusChanged(
            Sensor sensor,
            SensorStatus? oldStatus,
            SensorStatus? newStatus)
        {
            SensorStatus newSensorStatus;
            // Don't monitor sensors not configured for signal light changes
            if (Settings.Service.General.SignalLightNotificationMode == GlobalNotificationMode.SelectedOnly && 
                !Settings.Service.General.SensorsForSignalLight.Contains(sensor.Guid))
                return;

            lock (s_lock)
            {
                if (oldStatus == null)
                {
                    s_normalSensors.Remove(sensor.Guid);
                    s_failedSensors.Remove(sensor.Guid);
                    s_inactiveSensors.Remove(sensor.Guid);
                }
                else
                {
                    // Only the set for the stated old status is cleared, so the caller's old
                    // status has to match the set the guid currently sits in.
                    switch (oldStatus)
                    {
                        case SensorStatus.OK:
                            s_normalSensors.Remove(sensor.Guid);
                            break;
                        case SensorStatus.ERROR:
                            s_failedSensors.Remove(sensor.Guid);
                            break;
                        case SensorStatus.WARNING:
                            s_inactiveSensors.Remove(sensor.Guid);
                            break;
                    }
                }

                if (!newStatus.HasValue) return;
                newSensorStatus = newStatus.Value;
                // Statuses other than OK, ERROR and WARNING fall through every case, leaving the
                // guid in no set, so it does not affect the colour. Adding a guid that is already
                // present leaves a HashSet unchanged.
                switch (newSensorStatus)
                {
                    case SensorStatus.OK:
                        s_normalSensors.Add(sensor.Guid);
                        break;
                    case SensorStatus.ERROR:
                        s_failedSensors.Add(sensor.Guid);
                        break;
                    case SensorStatus.WARNING:
                        s_inactiveSensors.Add(sensor.Guid);
                        break;
                }
            }
        }
        /// <summary>
        /// The worst status wins: any ERROR sensor gives Red, otherwise any WARNING sensor gives
        /// Yellow, otherwise Green, including when no sensor is tracked. For example, one ERROR and
        /// two WARNING sensors give Red.
        /// </summary>
        private static AmpelStates GetSignalLightState()
        {
            lock (s_lock)
            {
                if (s_failedSensors.Any()) return AmpelStates.Red;
                if (s_inactiveSensors.Any()) return AmpelStates.Yellow;
                return AmpelStates.Green;
            }
        }
        #endregion
    }
}
