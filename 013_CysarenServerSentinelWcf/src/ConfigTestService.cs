/*
 * Runs sensor and action checks for a client in a test mode, so results come back over WCF without
 * the usual side effects. Test(Sensor) checks one sensor and records its outcome or exception on
 * the sensor's data. StartTest and StopTest attach to an event-based sensor and push each result
 * to the duplex callback, while turning off conditions, persistence and notifications. CheckNow
 * runs a sensor from the repository, and the second Test overload tests an action. The calls share
 * one CancellationTokenSource, which Cancel trips, and generated data subclasses are turned back
 * into their base type before they leave the service.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Jam.Diagnostics.Logging;
using Jam.ServiceModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Properties;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// PerSession with ConcurrencyMode.Multiple lets Cancel run on another thread while Test or
    /// CheckNow is still running on the same instance, and the fields are read and written without
    /// locking.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    [ServiceErrorBehavior(typeof(ServiceErrorHandler))]
    public class ConfigTestService : IConfigTestService, IConfigTestEventbasedService, IHeartbeat, IDisposable
    {
        private static readonly ILog cLogger = LogManager.GetLogger<ConfigTestService>();

        /// <summary>
        /// Set by StartTest, and cleared only by Dispose.
        /// </summary>
        private IEventbasedSensor m_EventbasedSensor;
        /// <summary>
        /// Used by OnBeforeCondition to publish results, so it must be set before the sensor starts
        /// checking.
        /// </summary>
        private IConfigTestCallback m_Callback;
        /// <summary>
        /// Replaced at the start of Test(Sensor) and CheckNow, and read by Cancel and by the
        /// cancellation checks.
        /// </summary>
        private CancellationTokenSource m_CancellationTokenSource;


        [OperationBehavior(ReleaseInstanceMode = ReleaseInstanceMode.AfterCall)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "If not catched, channel will be faulted.")]
        public SensorData Test(Sensor pSensor)
        {
            try
            {
                // A new source per call means a Cancel from an earlier run does not cancel this
                // one.
                m_CancellationTokenSource = new CancellationTokenSource();

                CheckResult lCheckResult = pSensor.Check();
                // A null result or an UNKNOWN status leaves SensorData as the check itself left
                // it.
                if (lCheckResult != null && lCheckResult.Status != SensorStatus.UNKNOWN)
                {
                    pSensor.SensorData.StatusFlag = lCheckResult.Status;
                    pSensor.SensorData.ErrorMessage = lCheckResult.Message;
                    pSensor.SensorData.Exception = lCheckResult.Exception;
                }
            }
            catch (Cysaren.DataModel.Sensors.SensorCheckException e)
            {
                pSensor.SensorData.Exception = e;
                pSensor.SensorData.ErrorMessage = e.Message;
                pSensor.SensorData.StatusFlag = SensorStatus.WARNING;
            }
            catch (Exception e)
            {
                pSensor.SensorData.Exception = e;
                pSensor.SensorData.ErrorMessage = e.Message;
                pSensor.SensorData.StatusFlag = SensorStatus.ERROR;
            }

            // Outside the try, so an OperationCanceledException reaches the client even though
            // SensorData was already filled in.
            m_CancellationTokenSource?.Token.ThrowIfCancellationRequested();

            if (pSensor.SensorData is ICompilerServiceGenerated lCompilerServiceGenerated)
                return lCompilerServiceGenerated.ConvertToBaseType();

            return pSensor.SensorData;
        }

        /// <summary>
        /// The sensor is stored and used by later events, so WCF must not dispose it when this call
        /// returns.
        /// </summary>
        [OperationBehavior(AutoDisposeParameters = false)]
        public void StartTest(IEventbasedSensor pSensor)
        {
            // Needs a duplex channel, otherwise there is no callback channel to get.
            m_Callback = OperationContext.Current.GetCallbackChannel<IConfigTestCallback>();
            m_EventbasedSensor = pSensor;
            m_EventbasedSensor.AfterCheck += OnAfterCheck;
            m_EventbasedSensor.BeforeCondition += OnBeforeCondition;
            // The handlers are attached before LifetimeInitialize, so the very first check is
            // seen.
            m_EventbasedSensor.LifetimeInitialize();
        }

        public void StopTest()
        {
            // Guards against StopTest being called, directly or from Dispose, when StartTest never
            // ran.
            if (m_EventbasedSensor == null)
                return;

            m_EventbasedSensor.AfterCheck -= OnAfterCheck;
            m_EventbasedSensor.BeforeCondition -= OnBeforeCondition;
            m_EventbasedSensor.LifetimeDestruct();
        }

        private void OnAfterCheck(object pSender, Cysaren.DataModel.Sensors.CheckEventArgs e)
        {
            // Test runs must not raise status-change notifications or change stored status.
            e.SendStatusChangedNotification = false;
            e.UpdateStatusInformation = false;
        }

        private void OnBeforeCondition(object pSender, Cysaren.ServerSentinel.Conditions.ConditionEventArgs pConditionEventArgs)
        {
            // Conditions and persistence are skipped, and the data is published to the client
            // instead.
            pConditionEventArgs.ProcessConditions = false;
            pConditionEventArgs.PersistResult = false;

            var lSensorData = pConditionEventArgs.Sensor.SensorData;
            if (lSensorData is ICompilerServiceGenerated)
                lSensorData = ConvertToBaseType(lSensorData);

            m_Callback?.Publish(lSensorData);
        }

        private static Cysaren.ServerSentinel.Sensors.SensorData ConvertToBaseType(Cysaren.ServerSentinel.Sensors.SensorData pSensorData)
        {
            // Creates an instance of the immediate base type and copies the fields across
            // shallowly; for generated type G deriving from X, the result is an X.
            var lSensorData = DataOperation.InstantiateType<Cysaren.ServerSentinel.Sensors.SensorData>(((object)pSensorData).GetType().BaseType);
            DataOperation.ShallowCopyObjectToBaseType(pSensorData, lSensorData);

            return lSensorData;
        }

        public void SendHeartbeat()
        {
            cLogger.Debug("Heartbeat received");
        }

        [OperationBehavior(ReleaseInstanceMode = ReleaseInstanceMode.AfterCall)]
        public ActionResult Test(Cysaren.ServerSentinel.Actions.Action pAction, Sensor pSensor, Condition pCondition, SensorData pSensorData)
        {
            // Data that can produce its generated interface form is swapped for that form before
            // it is put on the sensor.
            if (pSensorData is IGenerateSubClassInterface lGenerateSubClassInterface)
                pSensorData = lGenerateSubClassInterface.GenerateInterface();

            pSensor.SensorData = pSensorData;
            var lReturn = pAction.Test(pSensor, pCondition, out var _);

            // This overload does not create a new source, so it checks the one from the session's
            // last Test or CheckNow call, if any.
            m_CancellationTokenSource?.Token.ThrowIfCancellationRequested();
            return lReturn;
        }

        [OperationBehavior(ReleaseInstanceMode = ReleaseInstanceMode.AfterCall)]
        public SensorData CheckNow(Type pSensorType, long pSensorId, Guid pSensorGuid)
        {
            m_CancellationTokenSource = new CancellationTokenSource();

            var lSensor = WatchConfig.Instance.SensorRepository.Get(pSensorType, pSensorId);
            // The Guid check rejects a repository entry that has the same type and id but is a
            // different sensor.
            if (lSensor == null || ((ExecutionTask)lSensor).Guid != pSensorGuid)
            {
                cLogger.ErrorFormat("Sensor not found in Repository Type({0}) SensorId({1} SensorGuid{2})", pSensorType, pSensorId, pSensorGuid);
                throw new FaultException<Cysaren.DataModel.Sensors.SensorCheckException>(new Cysaren.DataModel.Sensors.SensorCheckException(string.Format(System.Globalization.CultureInfo.CurrentCulture, ConfigTestServiceResources.Message_Sensor_NotFound, ApplicationSettings.ServiceDisplayName)));
            }

            // The repository sensor lives outside this session, so these handlers are removed in
            // finally even if Execute throws.
            lSensor.BeforeCondition += ExecutingSensorOnBeforeCondition;
            lSensor.BeforePersist += ExecutingSensorOnBeforePersist;
            try
            {
                lSensor.Execute(true, false, false);
            }
            finally
            {
                lSensor.BeforeCondition -= ExecutingSensorOnBeforeCondition;
                lSensor.BeforePersist -= ExecutingSensorOnBeforePersist;
            }

            m_CancellationTokenSource?.Token.ThrowIfCancellationRequested();

            if (lSensor.SensorData is ICompilerServiceGenerated)
                return ConvertToBaseType(lSensor.SensorData);

            return lSensor.SensorData;
        }

        private void ExecutingSensorOnBeforeCondition(object pSender, ConditionEventArgs pEventArgs)
        {
            // If a cancel arrives before conditions run, the conditions are skipped.
            if (m_CancellationTokenSource?.IsCancellationRequested == true)
                pEventArgs.ProcessConditions = false;
        }

        private void ExecutingSensorOnBeforePersist(object pSender, CheckEventArgs pEventArgs)
        {
            // PersistDirectly is set on every run, and a cancel also stops the result and status
            // from being saved.
            pEventArgs.PersistDirectly = true;
            if (m_CancellationTokenSource?.IsCancellationRequested == true)
            {
                pEventArgs.PersistResult = false;
                pEventArgs.UpdateStatusInformation = false;
            }
        }

        public void Cancel()
        {
            try
            {
                // If no test has started yet, the source is null and nothing happens.
                m_CancellationTokenSource?.Cancel();
            }
            catch (ObjectDisposedException)
            {
                cLogger.Debug("Cannot cancel because CancellationTokenSource was already disposed.");
            }
        }

        public bool IsDisposed { get; private set; }

        /// <summary>
        /// The finalizer path only marks the instance as disposed and touches no managed fields.
        /// </summary>
        ~ConfigTestService()
        {
            Dispose(false);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "Removing the destructor is a breaking change.")]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool pDisposing)
        {
            // A second Dispose returns here without doing anything.
            if (IsDisposed)
                return;

            if (pDisposing)
            {
                // StopTest detaches the handlers and destroys the sensor's lifetime before the
                // sensor is disposed.
                StopTest();
                (m_EventbasedSensor as IDisposable)?.Dispose();
                m_EventbasedSensor = null;

                m_CancellationTokenSource?.Dispose();
                m_CancellationTokenSource = null;
            }

            IsDisposed = true;
        }
    }
}
