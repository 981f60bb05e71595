/*
 * Backs an editor for one action: it holds the action being edited, plus an optional sensor and
 * condition context, saves the action to the action repository and runs a test of it. A test falls
 * back to a default HTTP sensor and a ConditionRelation when no context is set. It lets the
 * condition evaluate them, then runs the action either through a WCF config test service or
 * in-process, chosen by a feature toggle. Progress and results reach the view only through the
 * Notification event. The TemplateEngineProcessor property builds a fresh template context from
 * the current context types on each read.
 */
namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
	using System.Reflection;
	using System;
	using Cysaren.ExtensionMethods;
	using System.Linq;
	using System.Threading.Tasks;
	using Conditions;
	using DataModel.Attributes;
	using DataModel.Service;
	using Jam.Diagnostics.Logging;
	using ExtensionMethods;
	using Jam.FeatureToggling;
	using Cysaren.ServerSentinel.GUI.NotificationService;
	using Sensors;
	using Jam.TemplateEngine;
	using UI.Commands;
	using Wcf;
	using DataModel.CodeGeneration;
	using DataModel.Actions;
	using DataModel;
	using Persistence;
	using System.Threading;
	using System.Windows.Input;
	using Cysaren.DataModel.Sensors;
	using Cysaren.ServerSentinel.Configuration;
	using Action = Cysaren.ServerSentinel.Actions.Action;
	
	
	public class ActionEditorViewModel : INotify
	{
		private static readonly ILog _logger = LogManager.GetLogger<ActionEditorViewModel>();

		/// <summary>
		/// Read by CanExecuteTestCommand to block a second run; only the remote test path sets it,
		/// and its finally block clears it only when the run was not cancelled.
		/// </summary>
		private bool _isTestRunning;
		private Condition _conditionContext;
		private Action _action;
		
		private readonly string _helpTopic;
		private readonly ICommand _saveCommand;

		private readonly IAsyncCommand _testCommand;

		private Sensor _sensorContext;

		/// <summary>
		/// Edits the given action; the help topic comes from its SentinelObjectAttribute.
		/// </summary>
		public ActionEditorViewModel(Action pAction)
		{
			_action = pAction ?? throw new ArgumentNullException(nameof(pAction));
			// Null when the action type has no SentinelObjectAttribute.
			_helpTopic = pAction.GetType().GetCustomAttribute<SentinelObjectAttribute>()?.HelpUrl;
			// Passes null as the can-execute delegate, so saving is not gated by any state here.
			_saveCommand = new DelegateCommand(SaveActionCommand_Executed, null);
			_testCommand = new AsyncDelegateCommand(TestActionCommand_Executed, CanExecuteTestCommand);
		}

		public Condition ConditionContext
		{
			get { return _conditionContext; }
			set { _conditionContext = value; }
		}

		public Action Action
		{
			get { return _action; }
			set { _action = value; }
		}

		public string HelpTopic
		{
			get { return _helpTopic; }
		}

		public ICommand SaveCommand
		{
			get { return _saveCommand; }
		}

		public IAsyncCommand TestCommand
		{
			get { return _testCommand; }
		}

		public Sensor SensorContext
		{
			get { return _sensorContext; }
			set { _sensorContext = value; }
		}

		public TemplateEngineProcessor TemplateEngineProcessor
		{
			get
			{
				// Each read creates a new context; a missing sensor, sensor data or condition
				// contributes a null type, while Action must be non-null or GetType throws.
				var context = new SentinelTemplateEngineContext(SensorContext?.GetType(), SensorContext?.SensorData?.GetType(), ConditionContext?.GetType(), Action.GetType());
				TemplateEngineProcessor templateEngineProcessor = context.TemplateEngine;
				// With neither context set, every non-hidden sensor type from the instance
				// factory, its SensorData type and ConditionRelation are added, so templates can
				// list all of them.
				if (SensorContext == null && ConditionContext == null)
				{
					// add sensor and condition types for documentation purposes
					var sensorTypes = WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(Sensor)).Where(x => !x.IsHidden()).ToList();
					sensorTypes.ForEach(x => templateEngineProcessor.AddType(x, TemplateEnumerationOptions.EventArgs));
					// Each sensor type is created with its parameterless constructor only to read
					// the runtime type of its SensorData value; a type lacking that property, or
					// whose SensorData is null, throws here.
					sensorTypes.Select(x => x.GetProperty("SensorData").GetValue(Activator.CreateInstance(x)).GetType()).ForEach(x => templateEngineProcessor.AddType(x, TemplateEnumerationOptions.EventArgs));
					templateEngineProcessor.AddType(typeof(ConditionRelation), TemplateEnumerationOptions.EventArgs);
				}
				return templateEngineProcessor;
			}
		}

		public event EventHandler<NotificationBaseEventArgs> Notification;

		private void SaveActionCommand_Executed()
		{
			// An Id of -1 marks an action not yet stored, so it is added; any other Id updates the
			// stored entry.
			if (Action.Id == -1)
			{
				WatchConfig.Instance.ActionRepository.Add(Action);
			}
			else
			{
				WatchConfig.Instance.ActionRepository.Update(Action);
			}
		}

		private bool CanExecuteTestCommand()
		{
			if (_isTestRunning)
			{
				return false;
			}

			// Testing is allowed only when the action type carries SentinelObjectAttribute with
			// TestButtonEnabled set and no test is running.
			var s = Action.GetType().GetCustomAttribute<SentinelObjectAttribute>();
			if (s == null)
			{
				return false;
			}

			return s.TestButtonEnabled;
		}

		private async Task TestActionCommand_Executed()
		{
			// Without a sensor context, a sensor named "Test Sensor" is built that targets the
			// publisher URL and already reports OK status.
			Sensor sensor = SensorContext ?? new HttpSensor() {Name = "Test Sensor", URL = ApplicationSettings.PublisherUrl, SensorData = new HttpSensorData() {StatusFlag = SensorStatus.OK }};
			Condition condition = ConditionContext ?? new ConditionRelation();

			// The condition is evaluated against the sensor before the action runs; its return
			// value is not used here.
			condition.ActionRequired(sensor, new ConditionEventArgs(sensor));

			if (FeatureToggle.IsEnabled(SentinelFeature.UseLegacyRemoteTestActionMethod))
			{
				await ActionTestRemotely(sensor, condition);
			}
			else
			{
				await ActionTestLocally(sensor, condition);
			}
		}

		private void OnNotification(NotificationBaseEventArgs e)
		{
			var handler = Notification;
			handler?.Invoke(this, e);
		}

		private async Task ActionTestRemotely(Sensor sensor, Condition condition)
		{
			// The token stops the open and test calls; the progress notification's cancel callback
			// triggers it and also asks the service to cancel.
			using (CancellationTokenSource cts = new CancellationTokenSource())
			{
				var client = WcfClientFactory.Create<IConfigTestService>();
				try
				{
					ProgressEventArgs progressNotification = null;
					try
					{
						await Task.Run(() => client.Open(), cts.Token);

						_isTestRunning = true;

						IConfigTestService proxy = client.GetTransparentProxy();

						progressNotification = new ProgressEventArgs(ActionEditorViewResources.Progress_Test_Header, async () =>
						{
							cts.Cancel();
							await Task.Run(() => proxy.Cancel());
						});
						OnNotification(progressNotification);

						// Generated sensor data is converted to its base type before being sent to
						// the service; other data is sent as it is.
						ICompilerServiceGenerated sensorData = sensor.SensorData as ICompilerServiceGenerated;
						SensorData test;
						if (sensorData != null)
						{
							test = sensorData.ConvertToBaseType();
						}
						else
						{
							test = sensor.SensorData;
						}

						ActionResult actionResult = await Task.Run(() => proxy.Test(Action, sensor, condition, test), cts.Token);

						// Checked again after the call, so a cancel that arrived while the call
						// was finishing skips the result notifications.
						cts.Token.ThrowIfCancellationRequested();
						progressNotification.Complete();

						if(actionResult.Type == ActionResultTypes.OK)
						{
							OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestSuccessful_Caption, null,  NotificationType.Information));
						}
						else
						{
							OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestFailed_Caption, ActionEditorViewResources.Notification_TestFailed_Message.FormatString(actionResult.Message),  NotificationType.Error));
						}
					}
					catch (OperationCanceledException ex)
					{
						_logger.Debug("RemoteActionTest canceled", ex);
					}
					catch (WcfClientException ex)
					{
						// Errors raised after a user cancel are not reported.
						if (!cts.Token.IsCancellationRequested)
						{
							OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestFailed_Caption, ActionEditorViewResources.Notification_TestFailed_Message.FormatString(ex.Message), NotificationType.Error));
						}
					}
					catch (WcfClientExtendedException ex)
					{
						if (!cts.Token.IsCancellationRequested)
						{
							OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestFailed_Caption, ex.Reason + Environment.NewLine + ex.Solution, NotificationType.Error));
						}
					}
					finally
					{
						if (!cts.Token.IsCancellationRequested)
						{
							_isTestRunning = false;
						}
						progressNotification?.Complete();
					}
				}
				finally
				{
					if (client != null)
						((IDisposable)client).Dispose();
				}
			}
		}

		private async Task ActionTestLocally(Sensor sensor, Condition condition)
		{
			ProgressEventArgs progress = new ProgressEventArgs(ActionEditorViewResources.Progress_Test_Header, null);
			OnNotification(progress);
			try
			{
				bool addToDashboard = false;

				// The test runs on a thread-pool thread; addToDashboard is captured by the lambda
				// as the out target and read only after the await.
				ActionResult actionResult = await Task.Run(() => Action.Test(sensor, condition, out addToDashboard));
				if(addToDashboard)
				{
					SensorHelper.HandleActionNotificationItem(Action);
				}
				
				progress.Complete();

				if (actionResult.Type == ActionResultTypes.OK)
				{
					OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestSuccessful_Caption, null , NotificationType.Information));
				}
				else
				{
					OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestFailed_Caption, ActionEditorViewResources.Notification_TestFailed_Message.FormatString(actionResult.Message), NotificationType.Error));
				}
			}
			catch (Exception ex)
			{
				_logger.Warn("Unexpected error while testing action.", ex);
				// In debug mode the exception propagates to the command instead of becoming a
				// failure notification.
				if (WatchConfig.IsDebugMode)
					throw;
				OnNotification(new NotificationEventArgs(ActionEditorViewResources.Notification_TestFailed_Caption, ActionEditorViewResources.Notification_TestFailed_Message.FormatString(ex.Message), NotificationType.Error));
			}
			finally
			{
				// Completes the progress when the test throws; on success it was already completed
				// before the result notification.
				progress.Complete();
			}
		}
	}
}
