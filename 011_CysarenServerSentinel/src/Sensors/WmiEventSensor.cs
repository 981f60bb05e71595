/*
 * Abstract WMI event sensor that counts delivered events between checks and reports a failed event
 * registration as error sensor data. LifetimeInitialize runs the base initialization, then
 * Reconnect; if Reconnect throws, it builds sensor data through the subclass's CreateSensorData,
 * marks it ERROR, passes it to ProcessSensorData and returns false. The editor hooks reuse the
 * lifetime methods and show a message box when initialization throws. Check clears the sensor data
 * and the count and always reports OK.
 */
using System;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Properties;
using System.Management;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    [Visibility(Visibility.None)]
    [JoinedSubclass(0, ExtendsType = typeof(WmiSensor))]
    [Key(1, Column = "WmiSensor_Id")]
    [DataContract]
    public abstract class WmiEventSensor : WmiSensor, IProvideInitialSetup, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(WmiEventSensor));

        /// <summary>
        /// Holds the events counted since the last Check: EventArrived increments it and Check sets
        /// it back to zero.
        /// </summary>
        private int _eventCount;

        #region Data Members

        ///<summary>
        ///<para>The number of events that arrived</para>
        ///</summary>
        [DataMember]
        protected virtual int EventCount
        {
            get { return _eventCount; }
            set { _eventCount = value; }
        }

        ///<summary>
        ///<para>The EventQuery this instance will using.</para>
        ///</summary>
        [DataMember]
        public virtual EventQuery EventQuery
        {
            get { return null; }
            set { }
        }

        #endregion

        public override SensorData CreateSensorData()
        {
            // Subclasses must override this, because the failure path in LifetimeInitialize calls
            // it; otherwise that path throws NotImplementedException from inside its catch block.
            throw new NotImplementedException("implement CreateSensorData() in a subclass");
        }

        protected void ProcessSensorData(SensorData pSensorData)
        {
            SubExecute(pSensorData, true, false, true);
        }

        ///<summary>
        ///<para>Reregister the event instance</para>
        ///</summary>
        protected virtual void Reconnect()
        {
        }

        public override CheckResult Check()
        {
            // For example, three events arrive, then Check runs: the result is OK and the count
            // starts again from 0.
            ResetSensorData();
            _eventCount = 0;

            return new CheckResult(SensorStatus.OK);
        }

        ///<summary>
        ///<para>Handles events when they are delivered</para>
        ///</summary>
        public virtual void EventArrived(object pSender, EventArrivedEventArgs pArgs)
        {
            // Events that arrive while execution is suppressed are not counted.
            if (SuppressExecution) return;

            _eventCount++;
        }

        public override void EditorInitialize()
        {
            base.EditorInitialize();
            // Exceptions from Reconnect are handled inside LifetimeInitialize, so this catch sees
            // errors from the base initialization or from that method's failure path, and shows
            // them to the editor user instead of rethrowing.
            try
            {
                LifetimeInitialize();
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("WMI Error, could not connect to {0}, reason: {1}", UncHost, ex.Message);
                System.Windows.Forms.MessageBox.Show(Properties.Resources.WmiEventSensor_EditorInitialize_Error_Connecting.FormatString(UncHost, ex.Message),
                 Properties.Resources.WmiEventSensor_EditorInitialize_Error,
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        public override void EditorDestruct()
        {
            // Releases this sensor's registration before the base teardown runs, the reverse of
            // the initialization order.
            LifetimeDestruct();
            base.EditorDestruct();
        }

        ///<summary>
        ///<para>Called when the instance belongs to a layer and the layer server is in running mode.</para>
        ///</summary>
        public override bool LifetimeInitialize()
        {
            // If the base initialization fails, Reconnect is not attempted and the failure is
            // passed on.
            if (!base.LifetimeInitialize()) return false;

            try
            {
                Reconnect();
            }
            catch (Exception ex)
            {
                // A registration failure is logged at info level and reported as ERROR sensor data
                // instead of being thrown.
                Logger.InfoFormat("Problem when trying to register to the event, will try again later (Reason {0})", ex.Message);

                var sensorData = CreateSensorData();
                sensorData.StatusFlag = SensorStatus.ERROR;
                sensorData.Status = Properties.Resources.WmiEventSensor_LifetimeInitialize_CouldNotConnect;

                ProcessSensorData(sensorData);

                // False tells the caller that initialization did not complete.
                return false;
            }

            return true;
        }

        ///<summary>
        ///<para>Called when a instance belongs to a layer and the layer server is in running mode.</para>
        ///</summary>
        public override void LifetimeDestruct()
        {
            PerformEventLogRelease();
            base.LifetimeDestruct();
        }

        ///<summary>
        ///<para>Override this function to perform the event registration logic</para>
        ///</summary>
        public virtual void PerformEventRegistration()
        {
        }

        ///<summary>
        ///<para>Override this function to perform the release of event registration</para>
        ///</summary>
        public virtual void PerformEventLogRelease()
        {
        }

        ~WmiEventSensor()
        {
            // The finalizer passes false, while the public Dispose passes true.
            Dispose(false);
        }

        private bool _disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool pDisposing)
        {
            // Only the first call proceeds; later calls return at once.
            if (_disposed) return;
            _disposed = true;
        }
    }
}
