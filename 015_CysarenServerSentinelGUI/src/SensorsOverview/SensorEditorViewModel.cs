/*
 * Lets a user edit one sensor, save it and test it. The constructor binds the editor either to the
 * sensor it is given (Id -1, not yet stored) or to the one the repository returns for that type
 * and Id. Save calls Add or Update on the sensor repository, following the same Id rule. Testing
 * takes one of three paths: event-based sensors open a test dialog; otherwise, with the Sensors
 * feature on, the sensor is tested remotely through a WCF config test service, or else
 * Sensor.Check runs locally. The results appear in a SensorDataViewer. The isBusy flag is shared
 * by the local and remote paths and makes CanTest report false while a test runs.
 */
namespace Cysaren.ServerSentinel.GUI.SensorsOverview
{
   using Actions;
   using DataModel.Attributes;
   using DataModel.Sensors;
   using DataModel.Service;
   using Jam.Diagnostics.Logging;
   using ExtensionMethods;
   using Jam.FeatureToggling;
   using HelperForms;
   using Cysaren.DataModel;
   using Cysaren.DataModel.Interfaces;
   using NotificationService;
   using Jam.Observables;
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Reflection;
   using System.Threading;
   using System.Threading.Tasks;
   using System.Windows;
   using System.Windows.Input;
   using UI.Commands;
   using Wcf;
   using Conditions;
   using Cysaren.DataModel.CodeGeneration;
   using Sensors;
   using Condition = Cysaren.ServerSentinel.Conditions.Condition;

   public class SensorEditorViewModel : ObservableObject, INotify
   {
      public SensorEditorViewModel(Sensor pSensor)
      {
         // An Id of -1 marks a sensor that is not yet stored, so it is used as given. Any other Id
         // makes the editor work on the object the repository returns, not on the one passed in.
         if (pSensor.Id == -1)
         {
            this.Sensor = pSensor;
         }
         else
         {
            this.Sensor = WatchConfig.Instance.SensorRepository.Get(pSensor.GetType(), pSensor.Id);
         }

         // Requires the sensor's runtime type to carry SentinelObjectAttribute, because the result
         // is dereferenced without a null check.
         this.helpTopic = pSensor.GetType().GetCustomAttribute<SentinelObjectAttribute>().HelpUrl;

         this.saveCommand = new DelegateCommand(this.TrySave);
         // The test command can only execute when CanTest allows it, which blocks a second test
         // while one is running.
         this.testCommand = new AsyncDelegateCommand(this.TryTestSensorAsync, this.CanTest);
         this.availableActions = WatchConfig.Instance.ActionRepository;
         // Read from the passed sensor rather than the repository copy, so pSensor.SensorData must
         // be non-null here.
         this.DataType = pSensor.SensorData.GetType();
      }

      /// <summary>
      /// Used only to record a cancelled remote test at debug level.
      /// </summary>
      static readonly ILog log = LogManager.GetLogger<SensorEditorViewModel>();

      bool isBusy;

      /// <inheritdoc />
      public event EventHandler<NotificationBaseEventArgs> Notification;

      readonly IEnumerable<Actions.Action> availableActions;
      public IEnumerable<Actions.Action> AvailableActions
      {
         get { return this.availableActions; }
      }

      Condition conditionContext;
      public Condition ConditionContext
      {
         get { return this.conditionContext; }
         set { this.conditionContext = value; }
      }

      Type dataType;
      public Type DataType
      {
         get { return this.dataType; }
         set { this.dataType = value; }
      }

      Sensor sensor;
      public Sensor Sensor
      {
         get { return this.sensor; }
         set { this.sensor = value; }
      }

      readonly string helpTopic;
      public string HelpTopic
      {
         get { return this.helpTopic; }
      }

      readonly ICommand saveCommand;
      public ICommand SaveCommand
      {
         get { return this.saveCommand; }
      }

      readonly IAsyncCommand testCommand;
      public IAsyncCommand TestCommand
      {
         get { return this.testCommand; }
      }


      /// <summary>
      /// Follows the constructor's rule: Id -1 adds the sensor, and any other Id updates the stored
      /// one.
      /// </summary>
      void TrySave()
      {
         if (this.Sensor.Id == -1)
         {
            this.TryRun(this.Save);
         }
         else
         {
            this.TryRun(this.Update);
         }
      }


      /// <summary>
      /// A DatabaseException becomes an error notification whose text is the exception's Reason and
      /// Solution separated by a blank line. Any other exception propagates to the caller.
      /// </summary>
      void TryRun(System.Action pAction)
      {
         try
         {
            pAction();
         }
         catch (Database.DatabaseException exception)
         {
            this.OnNotification(new NotificationEventArgs(
               SensorEditorViewModelResources.Notification_SaveFailed_Caption,
               exception.Reason + Environment.NewLine + Environment.NewLine + exception.Solution,
               NotificationType.Error));
         }
      }


      bool CanTest()
      {
         return !this.isBusy && this.CanTestSensor();
      }


      /// <summary>
      /// With the Sensors feature enabled, every sensor may be tested. With it disabled,
      /// event-based sensors are excluded.
      /// </summary>
      bool CanTestSensor()
      {
         if (FeatureToggle.IsEnabled(SentinelFeature.Sensors))
         {
            return true;
         }
         return !(this.Sensor is IEventbasedSensor);
      }


      /// <summary>
      /// The event-based check comes first, so such sensors always get the dialog whatever the
      /// feature toggle says. Only the other sensors are split between remote and local testing.
      /// </summary>
      async Task TryTestSensorAsync()
      {
         IEventbasedSensor eventBasedSensor = this.Sensor as IEventbasedSensor;

         if (eventBasedSensor != null)
         {
            try
            {
               using (TestEventbasedSensorViewModel viewModel = new TestEventbasedSensorViewModel())
               {
                  // InitializeTest runs on a thread-pool thread. The dialog opens modally after
                  // that finishes, and the view model is disposed once the dialog closes.
                  await Task.Run(() => viewModel.InitializeTest(eventBasedSensor));
                  new TestEventbasedSensorView
                  {
                     DataContext = viewModel,
                     Owner = Application.Current.MainWindow
                  }.ShowDialog();
               }
            }
            catch (Wcf.WcfClientException wcfClientException)
            {
               this.OnNotification(new NotificationEventArgs(
                  SensorEditorViewModelResources.Notification_TestFailed_Caption,
                  SensorEditorViewModelResources.Notification_TestFailed_Message.FormatString(wcfClientException.Message),
                  NotificationType.Error));
            }
            catch (Wcf.WcfClientExtendedException wcfClientExtendedException)
            {
               this.OnNotification(new NotificationEventArgs(
                  SensorEditorViewModelResources.Notification_TestFailed_Caption,
                  wcfClientExtendedException.Reason + Environment.NewLine + wcfClientExtendedException.Solution,
                  NotificationType.Error));
            }
         }
         else if (FeatureToggle.IsEnabled(SentinelFeature.Sensors))
         {
            await this.TestSensorAsync();
         }
         else
         {
            await this.TestSensorLocalAsync();
         }
      }


      async Task TestSensorLocalAsync()
      {
         // The previous result is dropped before the check. Everything after the check reads
         // Sensor.SensorData afresh.
         this.Sensor.SensorData = null;

         // status
         ProgressEventArgs progressArgs = new ProgressEventArgs(SensorEditorViewModelResources.Progress_Test_Header, null);
         this.OnNotification(progressArgs);

         try
         {
            this.isBusy = true;

            try
            {
               // Check runs on a worker thread. Only a non-null result with a status other than OK
               // is copied onto the sensor data; a null or OK result leaves it untouched.
               CheckResult checkResult = await Task.Run<CheckResult>(this.PerformSensorTestLocal);

               if (checkResult != null && checkResult.Status != SensorStatus.OK)
               {
                  this.Sensor.SensorData.StatusFlag = checkResult.Status;
                  this.Sensor.SensorData.ErrorMessage = checkResult.Message;
                  this.Sensor.SensorData.Exception = checkResult.Exception;
               }
            }
            catch (SensorCheckException sensorCheckException)
            {
               // A SensorCheckException records its inner exception, while any other exception is
               // recorded itself. Both cases mark the status as ERROR.
               this.Sensor.SensorData.Exception = sensorCheckException.InnerException;
               this.Sensor.SensorData.StatusFlag = SensorStatus.ERROR;
            }
            catch (Exception exception)
            {
               this.Sensor.SensorData.Exception = exception;
               this.Sensor.SensorData.StatusFlag = SensorStatus.ERROR;
            }
         }
         finally
         {
            // close status
            this.isBusy = false;
            // Runs whether or not the check failed, so the busy flag is always cleared and the
            // progress notification always closed.
            progressArgs.Complete();
         }

         // Shown modally, owned by the open SensorEditorView. Single throws if there is not
         // exactly one such window.
         new SensorDataViewer { SensorData = this.Sensor.SensorData }
            .ShowDialog(new Wpf32Window(
                           Application.Current.Windows.OfType<SensorEditorView>().Single()));
      }

      /// <summary>
      /// Tests the sensor through the remote config test service and shows the returned data in a
      /// modeless viewer.
      /// </summary>
      async Task TestSensorAsync()
      {
         SensorData sensorData = null;

         using (CancellationTokenSource tokenSource = new CancellationTokenSource())
         using (WcfClientProxy<IConfigTestService> configTestProxy = WcfClientFactory.Create<IConfigTestService>())
         {
            ProgressEventArgs progressArgs = null;

            try
            {
               this.isBusy = true;
               // Opening the proxy runs off the UI thread.
               await Task.Run(() => configTestProxy.Open(), tokenSource.Token);

               IConfigTestService remoteProxy = configTestProxy.GetTransparentProxy();

               // status
               progressArgs = new ProgressEventArgs(SensorEditorViewModelResources.Progress_Test_Header, async () =>
               {
                  await Task.Run(() => remoteProxy.Cancel());
               });
               this.OnNotification(progressArgs);

               sensorData = await Task.Run(() => remoteProxy.Test(this.Sensor), tokenSource.Token);
               tokenSource.Token.ThrowIfCancellationRequested();

               // Sensor data that implements IGenerateSubClassInterface is replaced by its
               // generated form before it is stored on the sensor and displayed.
               if (sensorData is IGenerateSubClassInterface generateSubClassInterface)
               {
                  sensorData = generateSubClassInterface.GenerateInterface();
               }

               this.Sensor.SensorData = sensorData;
            }
            catch (OperationCanceledException exception)
            {
               log.Debug("RemoteSensorTest canceled", exception);
            }
            catch (Wcf.WcfClientException wcfClientException)
            {
               // Failures are reported only while the token is not cancelled.
               if (!tokenSource.Token.IsCancellationRequested)
               {
                  this.OnNotification(new NotificationEventArgs(
                     SensorEditorViewModelResources.Notification_TestFailed_Caption,
                     SensorEditorViewModelResources.Notification_TestFailed_Message.FormatString(wcfClientException.Message),
                     NotificationType.Error));
               }
            }
            catch (Wcf.WcfClientExtendedException wcfClientExtendedException)
            {
               if (!tokenSource.Token.IsCancellationRequested)
               {
                  this.OnNotification(new NotificationEventArgs(
                     SensorEditorViewModelResources.Notification_TestFailed_Caption,
                     wcfClientExtendedException.Reason + Environment.NewLine + wcfClientExtendedException.Solution,
                     NotificationType.Error));
               }
            }
            finally
            {
               // close status
               if (!tokenSource.Token.IsCancellationRequested)
               {
                  // Like the error reports, the busy flag is reset only when the token was not
                  // cancelled.
                  this.isBusy = false;
               }
               if (progressArgs != null)
               {
                  progressArgs.Complete();
               }
            }

            // sensorData is still null after any failure or cancellation, so the viewer opens only
            // for a completed test. It is owned by the main window.
            if (sensorData != null)
            {
               // show result
               new SensorDataViewer { SensorData = sensorData }
                  .Show(new Wpf32Window(Application.Current.MainWindow));
            }
         }
      }


      /// <summary>
      /// Called on a thread-pool thread by TestSensorLocalAsync.
      /// </summary>
      CheckResult PerformSensorTestLocal()
      {
         return this.Sensor.Check();
      }


      void Update()
      {
         WatchConfig.Instance.SensorRepository.Update(this.Sensor);
      }


      void Save()
      {
         WatchConfig.Instance.SensorRepository.Add(this.Sensor);
      }


      /// <summary>
      /// The handler is copied to a local before the null check, so the value tested is the one
      /// invoked. With no subscribers, the notification is dropped.
      /// </summary>
      void OnNotification(NotificationBaseEventArgs pArgs)
      {
         EventHandler<NotificationBaseEventArgs> eventHandler = this.Notification;
         if (eventHandler == null)
         {
            return;
         }
         eventHandler(this, pArgs);
      }
   }
}
