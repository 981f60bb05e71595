/*
 * Drives a Cleware signal light so that one device shows the worst state requested by the sensors
 * whose actions target it. Every ActionSignalLight instance shares two static maps, keyed by
 * device, that record which sensor ids last asked for red and which asked for yellow. Execute
 * updates these sets under one shared lock and then picks the colour from them. A green request
 * removes only the calling sensor's own entries, and the light turns green only once neither set
 * holds a sensor, while Clear sets the device to Clear without touching the sets. The target
 * device is persisted through NHibernate and written to XML only as its Guid.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using Cysaren.ServerSentinel.Sensors;
using System.Collections.Generic;
using Cysaren.DataModel.Actions;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.Actions
{
    /// <summary>
    /// <para>Defines an action for setting the color of the signal light device to red, 
    ///     yellow or green.</para>
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [Attributes.TypeCategory(ActionCategory.Hardware)]
    [SentinelObject(HelpUrl = "Actions_UsbSignalLightControlling.html")]
    [DataContract]
    public class ActionSignalLight : Action, IHasDevice<ClewareSignalLightDevice>
    {
        /// <summary>
        /// Sensor ids that last requested red, per device. The map is static, so every action
        /// instance pointing at the same device reads and changes the same set, and each set is
        /// created lazily in Execute.
        /// </summary>
        private static readonly IDictionary<ClewareSignalLightDevice, HashSet<long>> RedSensors
            = new Dictionary<ClewareSignalLightDevice, HashSet<long>>();
        /// <summary>
        /// Same as RedSensors, but for yellow requests. The red and yellow cases each remove the
        /// sensor from the other set, and green removes it from both, so a sensor id sits in at
        /// most one of the two sets for a device.
        /// </summary>
        private static readonly IDictionary<ClewareSignalLightDevice, HashSet<long>> YellowSensors
            = new Dictionary<ClewareSignalLightDevice, HashSet<long>>();
        /// <summary>
        /// Serializes every Execute across all instances, so the check-then-add on the shared maps
        /// and the read of Device.State followed by its write act as one step.
        /// </summary>
        private static readonly object ExecuteLock = new object();
        private static readonly ILog Logger;

        static ActionSignalLight()
        {
            Logger = LogManager.GetLogger(typeof(ActionSignalLight));
        }
        
        private ClewareSignalLightDevice device;
        /// <summary>
        /// Backing text for ExecuteDescription. It is null until Execute gets past the
        /// global-setting check, and it is then rewritten on every call.
        /// </summary>
        private string executeDescription;
        private AmpelStates setStatus;
        private Guid? deviceGuid;
        
        /// <summary>
        /// The cleware signal light device to control.
        /// </summary>
        [ManyToOne(Lazy = Laziness.Proxy)]
        [XmlIgnore]
        [DataMember]
        public virtual ClewareSignalLightDevice Device
        {
            get { return device; }
            set 
            { 
                // Setting the device also updates DeviceGuid, because the XML form ignores Device
                // and writes only the Guid; assigning null clears the Guid.
                device = value;
                DeviceGuid = value == null ? default(Guid?) : value.Guid;
            }
        }

        /// <summary>
        /// The global unique id of the device that has to be controlled.
        /// </summary>
        [XmlElement("Device")]
        [Browsable(false)]
        public virtual Guid? DeviceGuid
        {
            get { return deviceGuid; }
            set { deviceGuid = value; }
        }

        /// <inheritdoc />
        public override String ExecuteDescription
        {
            get { return executeDescription; }
        }
        
        /// <summary>
        /// Gets or sets the status to which the cleware signal light device will be set.
        /// </summary>
        [Property(TypeType = typeof(EnumStringType<AmpelStates>))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [DataMember]
        public virtual AmpelStates SetStatus
        {
            get { return setStatus; }
            set { setStatus = value; }
        }

        /// <inheritdoc />
        public override String AppendDescription(Condition pActionCondition, SensorData pSensorData)
        {
            // This action adds no text to the description built for a sensor reading.
            return String.Empty;
        }

        /// <inheritdoc />
        public override ActionResult Execute(Sensor pSensor, Condition pCondition)
        {
            ActionResult actionResult;

            // Check if a signal lite notification action is globally on.
            if (Settings.Service.General.SignalLightNotification)
            {
                // When the global SignalLightNotification setting is true, the action returns
                // Aborted at once. It does not take the lock, and it does not touch the sensor
                // sets or the device.
                return ActionResult.Aborted(ActionSignalLightResources.Aborted_GlobalSignalLightNotificationOn);
            }
            
            lock (ExecuteLock)
            {
                // The base call runs inside the lock, so it is serialized together with the device
                // update that follows.
                base.Execute(pSensor, pCondition);

                /*********
                * LOGIC  *
                *********/
                //  Rule set:
                //  green if no other sensor is warning or error
                //  yellow if at least one sensor is warning and no other ist error
                //  red if at least one sensor is error

                try
                {
                    // Prepare staff.
                    if (!RedSensors.ContainsKey(Device))
                    {
                        // Creates the sets on first use for each device; without this, the indexer
                        // reads below would throw KeyNotFoundException.
                        RedSensors.Add(Device, new HashSet<long>());
                    }

                    if (!YellowSensors.ContainsKey(Device))
                    {
                        YellowSensors.Add(Device, new HashSet<long>());
                    }

                    // Refresh action description.
                    executeDescription = ActionSignalLightResources.String_ExecuteDescription.FormatString(SetStatus.GetDisplayName());

                    // Check set status.
                    switch (SetStatus)
                    {
                        case AmpelStates.Clear:
                            {
                                // Clear sets the device to Clear but leaves both sensor sets as
                                // they are, so a later yellow or green request still takes the
                                // remembered red and yellow sensors into account.
                                Device.State = AmpelStates.Clear;
                                actionResult = ActionResult.Successful();
                                Logger.DebugFormat("Sensor '{0}' (ID: {1}) set signal light device (SN: {2}) status to {3}.",
                                                    pSensor.Name, pSensor.Id, Device.SerialNumber, AmpelStates.Clear.ToString().ToLowerInvariant());
                                break;
                            }
                        case AmpelStates.Red:
                            {
                                // Red always wins. The sensor is recorded as red and dropped from
                                // yellow, and the device is set red unless it already is, in which
                                // case no write and no log line happen.
                                if (!RedSensors[Device].Contains(pSensor.Id))
                                {
                                    RedSensors[Device].Add(pSensor.Id);
                                }

                                YellowSensors[Device].Remove(pSensor.Id);

                                if (Device.State == AmpelStates.Red)
                                {
                                    actionResult = ActionResult.Successful();
                                    break;
                                }

                                Device.State = AmpelStates.Red;
                                actionResult = ActionResult.Successful();
                                Logger.DebugFormat("Sensor '{0}' (ID: {1}) set signal light device (SN: {2}) status to {3}.",
                                                    pSensor.Name, pSensor.Id, Device.SerialNumber, AmpelStates.Red.ToString().ToLowerInvariant());
                                break;
                            }
                        case AmpelStates.Yellow:
                            {
                                if (!YellowSensors[Device].Contains(pSensor.Id))
                                {
                                    YellowSensors[Device].Add(pSensor.Id);
                                }

                                // Removing the sensor from red first means that a sensor moving
                                // from red to yellow no longer holds the light at red by itself.
                                RedSensors[Device].Remove(pSensor.Id);

                                if (Device.State == AmpelStates.Yellow)
                                {
                                    actionResult = ActionResult.Successful();
                                    break;
                                }

                                // Another sensor of this device is still red, so the light is set
                                // to red instead of yellow, for example after a Clear; this path
                                // writes no log line.
                                if (RedSensors[Device].Count > 0)
                                {
                                    Device.State = AmpelStates.Red;
                                    actionResult = ActionResult.Successful();
                                    break;
                                }

                                Device.State = AmpelStates.Yellow;
                                actionResult = ActionResult.Successful();
                                Logger.DebugFormat("Sensor '{0}' (ID: {1}) set signal light device (SN: {2}) status to {3}.",
                                                    pSensor.Name, pSensor.Id, Device.SerialNumber, AmpelStates.Yellow.ToString().ToLowerInvariant());
                                break;
                            }
                        case AmpelStates.Green:
                            {
                                // Green only means this sensor is fine. The light goes green only
                                // when no sensor of this device is left in either set.
                                RedSensors[Device].Remove(pSensor.Id);
                                YellowSensors[Device].Remove(pSensor.Id);

                                // When the device already shows green, the call returns at once
                                // without consulting the sets.
                                if (Device.State == AmpelStates.Green)
                                {
                                    actionResult = ActionResult.Successful();
                                    break;
                                }

                                // Example: sensor 1 is red and sensor 2 is yellow, so the light is
                                // red. When sensor 1 reports green, it leaves the red set, which
                                // is now empty. The yellow set still holds sensor 2, so the light
                                // becomes yellow below.
                                if (RedSensors[Device].Count > 0)
                                {
                                    Device.State = AmpelStates.Red;
                                    actionResult = ActionResult.Successful();
                                    break;
                                }

                                if (YellowSensors[Device].Count > 0)
                                {
                                    if (Device.State == AmpelStates.Yellow)
                                    {
                                        actionResult = ActionResult.Successful();
                                        break;
                                    }

                                    Device.State = AmpelStates.Yellow;
                                    // The description is replaced here, since the light shows
                                    // yellow although green was requested.
                                    executeDescription = ActionSignalLightResources.String_ExecuteDescription2.FormatString(AmpelStates.Yellow);
                                    actionResult = ActionResult.Successful();
                                    Logger.DebugFormat("Sensor '{0}' (ID: {1}) set signal light device (SN: {2}) status to {3}.",
                                                        pSensor.Name, pSensor.Id, Device.SerialNumber, AmpelStates.Yellow.ToString().ToLowerInvariant());
                                    break;
                                }

                                Device.State = AmpelStates.Green;
                                actionResult = ActionResult.Successful();
                                Logger.DebugFormat("Sensor '{0}' (ID: {1}) set signal light device (SN: {2}) status to {3}.",
                                                    pSensor.Name, pSensor.Id, Device.SerialNumber, AmpelStates.Green.ToString().ToLowerInvariant());
                                break;
                            }
                        default:
                            {
                                // Any status value not handled above makes the action report
                                // Aborted without touching the device.
                                actionResult = ActionResult.Aborted();
                                break;
                            }
                    }
                }
                catch (ClewareException ex)
                {
                    // Only a ClewareException is turned into a Failed result; any other exception
                    // leaves Execute uncaught, after the lock has been released.
                    actionResult = ActionResult.Failed(ex.Message, ex);
                }
            }
            
            return actionResult;
        }
    }
}
