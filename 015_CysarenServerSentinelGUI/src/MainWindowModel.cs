/*
 * Main window view model that builds the sensor, action, action log and hardware device pages from
 * the shared WatchConfig repositories, and exposes display settings that persist to GuiSettings.
 * It also exposes commands for database migration, settings, import and export. Import and export
 * run ConfigurationSerializer on a background task and report progress, success or failure through
 * the Notification event, so a handler must be attached to Notification before either command
 * runs. Disposing releases the service controller view model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Globalization;
using System.Windows.Input;
using System.Windows.Forms;
using Jam.Diagnostics.Logging;
using Jam.Observables;
using Cysaren.ServerSentinel.GUI.Configuration;
using Cysaren.UI.Commands;
using Cysaren.ExtensionMethods;
using Cysaren.DevExpressComponents.Behaviors;
using System.Threading.Tasks;
using System.IO;
using System.Threading;
using System.Windows;
using Cysaren.UI.ServiceProcess;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.DatabaseMigration.Forms;
using Cysaren.ServerSentinel.GUI.HardwareObjectsOverview;
using Cysaren.ServerSentinel.GUI.ActionLogView;
using Cysaren.ServerSentinel.GUI.ActionsOverview;
using Cysaren.ServerSentinel.GUI.CredentialsView;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.GUI.SensorsOverview;
using Cysaren.ServerSentinel.Model;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI
{
	public class MainWindowModel
		: ObservableObject, IDisposable, INotify
	{
		/// <summary>
		/// Filled in display order: sensors, actions, action log, hardware devices. It stays empty
		/// in design mode.
		/// </summary>
		[NotNull]
		private readonly IList<IPageViewModel> mPageViewModels = new List<IPageViewModel>();

		[NotNull]
		private readonly HardwareDevicesOverviewModel mHardwareDevicesOverviewModel;

		[NotNull]
		private readonly ActionLogViewModel mActionLogViewModel;

		[NotNull]
		private readonly ActionsOverviewModel mActionsOverviewModel;

		[NotNull]
		private readonly SensorsOverviewModel mSensorsOverviewModel;

		/// <summary>
		/// The unit and close-operation properties read and write this settings instance directly,
		/// with no local copy.
		/// </summary>
		[NotNull]
		private readonly GuiSettings mSettings = GuiSettings.Default;

		private bool mBackstageMenuIsOpen = false;
		public bool IsBackstageMenuOpen
		{
			get { return mBackstageMenuIsOpen; }
			set
			{
				// Skips raising a change notification when the value is the same.
				if (Equals(mBackstageMenuIsOpen, value)) return;
				mBackstageMenuIsOpen = value;
				OnPropertyChanged(() => IsBackstageMenuOpen);
			}
		}

		public CloseOperation CloseOperation
		{
			get { return mSettings.CloseOperation; }
			set
			{
				// Each real change is saved to disk at once and then announced. Setting the
				// current value again does neither.
				if (Equals(mSettings.CloseOperation, value)) return;
				mSettings.CloseOperation = value;
				mSettings.Save();
				OnPropertyChanged(() => CloseOperation);
			}
		}

		public ByteUnit SizeUnit
		{
			get { return mSettings.SizeUnit; }
			set
			{
				if (Equals(mSettings.SizeUnit, value)) return;
				mSettings.SizeUnit = value;
				mSettings.Save();
				OnPropertyChanged(() => SizeUnit);
			}
		}

		public TimeUnit TimeUnit
		{
			get { return mSettings.TimeUnit; }
			set
			{
				if (Equals(mSettings.TimeUnit, value)) return;
				mSettings.TimeUnit = value;
				mSettings.Save();
				OnPropertyChanged(() => TimeUnit);
			}
		}

		public IEnumerable<IPageViewModel> PageViewModels
		{
			get { return mPageViewModels; }
		}

		[NotNull]
		private static readonly ILog mLog = LogManager.GetLogger(typeof(MainWindowModel));

		public MainWindowModel()
		{
			// In design mode the constructor stops here, so the page fields, CredentialsViewModel
			// and the page list stay null or empty despite the NotNull annotations.
			if (IsInDesignMode)
				return;

			mSensorsOverviewModel =
				new SensorsOverviewModel(WatchConfig.Instance.SensorRepository, WatchConfig.Instance.GroupRepository);

			mActionsOverviewModel = new ActionsOverviewModel(
				WatchConfig.Instance.ActionRepository,
				WatchConfig.Instance.SensorRepository);

			mHardwareDevicesOverviewModel =
				new HardwareDevicesOverviewModel(WatchConfig.Instance.HardwareDeviceRepository);

			CredentialsViewModel = new CredentialsViewModel();

			mActionLogViewModel = new ActionLogViewModel();

			mPageViewModels.Add(mSensorsOverviewModel);
			mPageViewModels.Add(mActionsOverviewModel);
			mPageViewModels.Add(mActionLogViewModel);
			mPageViewModels.Add(mHardwareDevicesOverviewModel);

			ApplicationStatus.Instance.BalloonTipMessage +=
				(sender, args) =>
				{
				};

			// ConfiguredObjects.Instance may be null, and then no handler is attached.
			if (ConfiguredObjects.Instance != null)
				ConfiguredObjects.Instance.NotificationItemProcessed +=
					(sender, args) =>
					{
					};
		}

		public ICommand DatabaseMigrationCommand
		{
			// Each command is created on first access and cached in its backing field, so bindings
			// always get the same instance.
			get
			{
				if (mDatabaseMigrationCommand == null)
					mDatabaseMigrationCommand = new DelegateCommand(DatabaseMigration_Executed);

				return mDatabaseMigrationCommand;
			}
		}

		public ICommand ImportCommand
		{
			get
			{
				if (mImportCommand == null)
					mImportCommand = new DelegateCommand<string>(Import);

				return mImportCommand;
			}
		}

		public ICommand ExportCommand
		{
			get
			{
				if (mExportCommand == null)
					mExportCommand = new DelegateCommand<string>(Export);

				return mExportCommand;
			}
		}

		public ICommand SettingsCommand
		{
			get
			{
				if (mSettingsCommand == null)
					mSettingsCommand = new DelegateCommand(Settings_Executed);

				return mSettingsCommand;
			}
		}

		private async void Export(string pFilePath)
		{
			var path = pFilePath;

			using (var cts = new CancellationTokenSource())
			{
				// The cancel callback is handed to the progress notification so the progress
				// display can request cancellation.
				var progressEventArgs = new ProgressEventArgs(MainWindowResources.Export_Header, cts.Cancel);
				RaiseNotification(progressEventArgs);

				try
				{
					try
					{
						var configurationSerializer = new ConfigurationSerializer(WatchConfig.Instance);

						// The token only stops the task from starting if it is already cancelled.
						// Once Export is running, the serializer gets no token, so cancellation is
						// only checked after it returns.
						await Task.Run
							(() => configurationSerializer.Export(path), cts.Token);

						// If cancellation was requested while exporting, the written file is
						// deleted and no success message is shown.
						if (!cts.IsCancellationRequested)
						{
							var notificationEventArgs = new NotificationEventArgs(
								MainWindowResources.Notification_ExportSuccessful_Header,
								MainWindowResources.Notification_ExportSuccessful_Message.FormatString(path),
								NotificationType.Information);

							RaiseNotification(notificationEventArgs);
						}
						else
							File.Delete(path);
					}
					catch (Exception ex)
					{
						// The exception goes to the log, and its message is shown to the user in
						// the error notification.
						mLog.Error(string.Format(CultureInfo.CurrentCulture, "Export to '{0}' failed.", path), ex);

						var notificationEventArgs = new NotificationEventArgs(
							MainWindowResources.Notification_ExportFailed_Header,
							MainWindowResources.Notification_ExportFailed_Message.FormatString(ex.Message),
							NotificationType.Error);

						RaiseNotification(notificationEventArgs);
					}
				}
				finally
				{
					// Runs on success, cancellation and failure, so the progress display is closed
					// in every case after the try starts.
					progressEventArgs.Complete();
				}
			}
		}

		private async void Import(string pFilePath)
		{
			// The handler is expected to set Result while RaiseNotification runs. Only a Result
			// equal to false aborts; any other value continues with the import.
			var er = new ConfirmationEventArgs(
				MainWindowResources.Notification_ImportConfirmation_Header,
				MainWindowResources.Notification_ImportConfirmation_Message,
				NotificationType.Question);

			RaiseNotification(er);

			if (er.Result == false)
				return;

			var path = pFilePath;

			using (var cts = new CancellationTokenSource())
			{
				// No cancel callback is given, and this token source is never cancelled, so an
				// import cannot be stopped once confirmed.
				var progressEventArgs = new ProgressEventArgs(MainWindowResources.Import_Header, null);
				RaiseNotification(progressEventArgs);

				try
				{
					try
					{
						var configurationSerializer = new ConfigurationSerializer(WatchConfig.Instance);

						await Task.Run
							(() => configurationSerializer.Import(path), cts.Token);

						var notificationEventArgs = new NotificationEventArgs(
							MainWindowResources.Notification_ImportSuccessful_Header,
							MainWindowResources.Notification_ImportSuccessful_Message.FormatString(path),
							NotificationType.Information);

						RaiseNotification(notificationEventArgs);
					}
					catch (Exception ex)
					{
						mLog.Error(string.Format(CultureInfo.CurrentCulture, "Import from '{0}' failed.", path), ex);

						// Unlike export, the failure message is formatted with the path; the
						// exception detail only reaches the log.
						var notificationEventArgs = new NotificationEventArgs(
							MainWindowResources.Notification_ImportFailed_Header,
							MainWindowResources.Notification_ImportFailed_Message.FormatString(path),
							NotificationType.Error);

						RaiseNotification(notificationEventArgs);
					}
				}
				finally
				{
					progressEventArgs.Complete();
				}
			}
		}

		private ICommand mSettingsCommand;
		private ICommand mDatabaseMigrationCommand;
		private ICommand mImportCommand;
		private ICommand mExportCommand;

		private static void DatabaseMigration_Executed()
		{
			// Shown modally and disposed when the dialog closes.
			using (MigrationForm migrationForm = new MigrationForm())
			{
				migrationForm.ShowDialog();
			}
		}

		private void Settings_Executed()
		{
			using (var form = new ApplicationSettingsForm(this))
			{
				// The WPF main window is wrapped in Wpf32Window so the Windows Forms dialog can
				// use it as its owner and stay modal to it.
				form.ShowDialog(
					new Wpf32Window(System.Windows.Application.Current.MainWindow));
			}
		}

		public CredentialsViewModel CredentialsViewModel
		{
			get { return mCredentialsViewModel; }
			private set { mCredentialsViewModel = value; }
		}

		/// <summary>
		/// Created during field initialization, so it exists even in design mode, where the
		/// constructor returns early.
		/// </summary>
		[NotNull]
		private readonly ServiceControllerViewModel mServiceControllerViewModel =
			new ServiceControllerViewModel(ApplicationSettings.ServiceController);

		private bool mDisposed;
		private CredentialsViewModel mCredentialsViewModel;

		public ServiceControllerViewModel ServiceControllerViewModel
		{
			get { return mServiceControllerViewModel; }
		}

		public bool IsDisposed
		{
			get { return mDisposed; }
			private set { mDisposed = value; }
		}

		~MainWindowModel()
		{
			// With pDisposing false, only the disposed flag is set; the service controller view
			// model is left alone.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool pDisposing)
		{
			// Repeated calls do nothing after the first.
			if (IsDisposed)
				return;

			if (pDisposing)
			{
				if (mServiceControllerViewModel != null)
					mServiceControllerViewModel.Dispose();
			}

			IsDisposed = true;
		}
		private void RaiseNotification(NotificationBaseEventArgs pE)
		{
			// Throws when nothing is subscribed, so import and export fail before any work starts.
			// Handlers run synchronously, which lets a confirmation handler set its result before
			// the caller reads it.
			if (Notification == null)
				throw new InvalidOperationException("No event handler registered for Notification event.");

			Notification(this, pE);
		}

		public static string Title
		{
			get { return @"ServerSentinel"; }
		}

		public event EventHandler<NotificationBaseEventArgs> Notification;
	}
}
