/*
 * Hosts the main window of the monitoring GUI: a sensor tree, a sensor data view, an optional
 * action log tab, a status strip and a system tray icon. Global singletons such as
 * ApplicationStatus, ConfiguredObjects, WatchConfig and Settings feed events into the form, and
 * the form updates its status bar, cursor and balloon tips from them. Selecting a sensor sets the
 * ConfiguredObjects data filter, either at once or through a 750 ms debounce timer. Closing the
 * window can minimize it to the tray instead, depending on the close setting, and
 * RestoreWindowState brings it back. Settings are saved on every closing attempt.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using Cysaren.Data;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Jam.Development;
using Jam.Foundation.Core.ExtensionMethods;
using Jam.Networking;
using Jam.Platform.Windows.Assembly;
using Cysaren.ServerSentinel.DatabaseMigration;
using Cysaren.ServerSentinel.DatabaseMigration.Forms;
using Cysaren.ServerSentinel.GUI.Configuration;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.Resources;
using Cysaren.ServerSentinel.GUI.UserControls;
using Cysaren.ServerSentinel.GUI.components;
using Jam.Services.PlatformServices;
using Jam.Services.PlatformServices.ServiceStartup;
using Cysaren.UI.Preferences;
using Jam.Utils;
using Jam.Utils.IO;
using log4net;
using BrightIdeasSoftware;
using Jam.Forms;
using Jam.Security;
using Cysaren.DataModel.Utils;
using Jam.Net;
using Cysaren.ServerSentinel.Core;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Core.Sensors;
using Cysaren.ServerSentinel.Model;
using Jam.Utils.SimpleLogger;

namespace Cysaren.ServerSentinel.GUI
{
	#region Public Enumerations

	#endregion

	[Guid("DC1F0D80-6B2F-4F8C-89E5-DFA9938E4A47")]
	public partial class MainForm : JamForm
	{
		#region Private Member Fields

		/// <summary>
		/// Shared log4net logger for this form type.
		/// </summary>
		private static readonly log4net.ILog logger = log4net.LogManager.GetLogger (typeof (MainForm));
		/// <summary>
		/// Static, so it holds the result of the last settings dialog until ShowApplicationSettings
		/// runs again; true only when that dialog returned OK.
		/// </summary>
		private static bool m_settingsChanged = false;

		/// <summary>
		/// When true, OnMainFormClosing lets the close go ahead instead of minimizing to the tray
		/// or asking the user. It is set by explicit exit paths and by a failed license check.
		/// </summary>
		private bool m_ApplicationExit;
		/// <summary>
		/// Cursor that was active before the last ApplicationStatus cursor change. It is restored
		/// when a change arrives with a null cursor.
		/// </summary>
		private Cursor m_LastCursor;
		private Timer m_FilterTimer;
		private Timer m_ErrorReportTimer;
		/// <summary>
		/// Window state saved by MinimizeToSystemTray and reapplied by RestoreWindowState. Until
		/// the first minimize it holds the enum default, FormWindowState.Normal.
		/// </summary>
		private FormWindowState m_PreviousWindowState;
        /// <summary>
        /// Set while the service error message box is open, so a timer tick that re-enters during
        /// the modal loop does not open a second box.
        /// </summary>
        private bool m_SupressShowMessage;

		private System.ComponentModel.IContainer components;
		private UserControlAnalyzeSensorData userControlAnalyzeSensorData;
		private SensorTreeView sensorListView;
		private MenuStrip menuStrip2;
		private Panel panel1;
		private SplitContainer splitContainer1;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem infoToolStripMenuItem;
		private ToolStripMenuItem checkUpdateToolStripMenuItem;
		private ToolStripMenuItem applicationToolStripMenuItem;
		private ToolStripMenuItem settingsToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripMenuItem quitToolStripMenuItem;
		private ToolStripMenuItem menuSensor;
		private ToolStripMenuItem menuSensorCreate;
		private ToolStripMenuItem menuSensorEdit;
		private ToolStripStatusLabel toolStripStatusGaugeBar;
		private ToolStripMenuItem gettingStartedToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripMenuItem helpIndexToolStripMenuItem;
		private ToolStripMenuItem openServerSentinelToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem3;
		private ToolStripMenuItem exitServerSentinelToolStripMenuItem;
		private ToolStripMenuItem exportSensorsToolStripMenuItem;
		private ToolStripMenuItem importSensorsToolStripMenuItem;
		private ToolStripStatusLabel toolStripServiceStatusLabel;
		private ImageList imageList1;
		private RemoteResource remoteResource1;
		private NotifyIcon systemTrayNotification;
		private ContextMenuStrip systemTrayContextMenu;
		private SentinelHelpProvider sentinelHelpProvider;
		private ToolStripMenuItem DontPanicToolStripMenuItem;
		private ToolStripMenuItem sensorGroupsToolStripMenuItem;
		private ToolStripMenuItem createNewGroupToolStripMenuItem;
		private ToolStripMenuItem deleteGroupToolStripMenuItem;
		private ToolStripMenuItem editGroupToolStripMenuItem;
		private TabControl tabControlMainView;
		private TabPage tabPageSensorsWithData;
		private TabPage tabPageSensors;
		private TabPage tabPageData;
		private TabPage tabPageLog;
		private ContextMenuStrip contextMenuStripViewConfiguration;
		private RadioToolStripMenuItem radioToolStripMenuItemSinglePage;
		private RadioToolStripMenuItem radioToolStripMenuItemSplittedPages;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem toolStripMenuItemShowActionLog;
		private Cysaren.ServerSentinel.GUI.controls.UserControlActionLog userControlActionLog;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem databaseMIgrationToolStripMenuItem;
		private ToolStripMenuItem infoToolStripMenuItem1;
		private ToolStripMenuItem minimizeToolStripMenuItem;
		private ToolStripSentinelServiceController toolStripSentinelServiceController;

		#endregion

		#region Public Member Fields

		#endregion

		#region Construction and Destruction

		/// <summary>
		/// Default constructor. It delegates to the two-argument constructor with
		/// SchemaOperation.None and false.
		/// </summary>
		public MainForm() : this(SchemaOperation.None, false)
		{
		}

		#endregion

		#region Instantiation and Disposal

		#endregion

		#region Public Member Properties

        /// <summary>
        /// Debounce timer for sensor selection. It is created on first access with a 750 ms
        /// interval. TriggerSelectionTimer restarts it and OnTimerTick stops it, so it fires once
        /// per burst of selection changes.
        /// </summary>
        protected Timer FilterTimer
        {
            get
            {
                if (m_FilterTimer == null)
                {
                    m_FilterTimer = new Timer();
                    m_FilterTimer.Interval = 750;
                    m_FilterTimer.Tick += OnTimerTick;
                }
                return m_FilterTimer;
            }
        }

        /// <summary>
        /// Polls for service error reports once a minute. The first get creates the timer and
        /// enables it immediately, so reading the property is what starts polling.
        /// </summary>
        public Timer ErrorReportTimer
        {
            get
            {
                if (m_ErrorReportTimer == null)
                {
                    m_ErrorReportTimer = new Timer();
                    m_ErrorReportTimer.Interval = 60000;
                    m_ErrorReportTimer.Tick += OnErrorReportTimerTick;

                    m_ErrorReportTimer.Enabled = true;
                }

                return m_ErrorReportTimer;
            }
            set { m_ErrorReportTimer = value; }
        }

		#endregion

		#region Public Static Methods

		#endregion

		#region Public Member Methods

		#endregion

		#region Private Methods

		/// <summary>
		/// Id of the sensor the data filter was last set for, or -1 when no single sensor is
		/// selected. OnSensorDataFilterProcessed compares against it to avoid restarting the
		/// debounce timer for a selection that is already applied.
		/// </summary>
		private long m_TimerSelectedSensorId;

		private void MainForm_MessageFromNewInstance(object sender, EventArgs<string> e)
		{
		}

		/// <summary>
		/// Raised when a second start of the application asks the running instance to show itself.
		/// The window is restored from the tray or from minimized state.
		/// </summary>
		private void MainForm_ShowFirstInstance(object sender, EventArgs e)
		{
			RestoreWindowState();
		}

		/// <summary>
		/// Rebuilds the sensor tree once the configuration instance exists, so the tree reflects
		/// the loaded sensors.
		/// </summary>
		private void OnWatchConfigInstanceCreated(object pSender, EventArgs pArgs)
		{
			sensorListView.InitializeView();
		}

		/// <summary>
		/// Runs when the form is first shown. If the licensing component is present, the form waits
		/// for any license dialog to close and exits the process when no valid key is installed.
		/// The finally block then raises the window, creates the default configuration and fills
		/// the sensor tree.
		/// </summary>
		private void OnMainFormShown(object pSender, EventArgs pArgs)
		{
			try
			{
				if (Armadillo.Instance.IsAvailable())
				{
					try
					{
						// The form is disabled while the license dialog is open. The loop sleeps
						// 200 ms and pumps messages each round, so the UI keeps painting without
						// accepting input. The finally block re-enables it even if a check throws.
						Enabled = false;

						while (Armadillo.Instance.IsDialogOpen ())
						{
							System.Threading.Thread.Sleep (200);
							Application.DoEvents ();
						}
					}
					finally
					{
						Enabled = true;
					}

					if (Armadillo.Instance.IsValidKeyInstalled() == false || Armadillo.Instance.UsingStolenKey())
					{
						// Setting the exit flag first means any close that follows is treated as a
						// real exit, not a minimize. The 32-bit helper GUI is killed before the
						// process exits with code -1.
						m_ApplicationExit = true;
						Sentinel32BitHostHelper.Kill32BitHostGui();

						System.Environment.Exit(-1);
					}
				}
			}
			finally
			{
			    // Toggling TopMost on and back off forces the window in front of other
			    // applications without leaving it permanently on top.
			    TopMost = true;
				BringToFront ();
			    Activate();
			    TopMost = false;

                DefaultConfiguration.CreateDefaultConfiguration();
				ApplicationStatus.Instance.SetMessage(string.Empty);
				sensorListView.InitializeView();
			}
		}

		/// <summary>
		/// Each tick reads one error report from the registry and removes it, so a report is shown
		/// at most once. When nothing is stored, the tick returns without any change.
		/// </summary>
		private void OnErrorReportTimerTick(object pSender, EventArgs pArgs)
		{
            string Message = ErrorReport.ReadErrorFromRegistry();

            if (string.IsNullOrEmpty(Message)) return;

            ErrorReport.RemoveErrorFromRegistry();

            // MessageBox.Show pumps messages, so this timer can tick again while the box is open.
            // In that nested tick the flag is still true: the report is removed but no second box
            // appears. The flag is cleared once the call returns.
            if (!m_SupressShowMessage)
            {
                m_SupressShowMessage = true;
                MessageBox.Show(Message, Cysaren.ServerSentinel.GUI.Properties.Resources.ServiceErrorReport, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            m_SupressShowMessage = false;
		}

		/// <summary>
		/// Fires on every visibility change. Each time the form becomes visible, including a
		/// restore from the tray, ApplicationStatus is told that initialization has finished.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs pArgs)
		{
			base.OnVisibleChanged (pArgs);

            if(Visible) ApplicationStatus.Instance.InitializationFinished(this);
		}

		/// <summary>
		/// Unhandled-exception hook for the error reporter. Every Win32Exception is marked handled,
		/// so it does not reach the report dialog, but only native error 1722 is logged. Other
		/// exception types are left unhandled here. The splash screen is closed in every case.
		/// </summary>
		private void OnSendErrorReportException (object pSender, EnhancedUnhandledExceptionEventArgs pArgs)
		{
			if (pArgs.ExceptionObject is Win32Exception)
			{
				Win32Exception WE = pArgs.ExceptionObject as Win32Exception;

				if (WE.NativeErrorCode == 1722) // The RPC server is unavailable
				{
					logger.ErrorFormat("OnSendErrorReportException: Win32Exception: {0}", WE.Message);
				}

				pArgs.Handled = true;
			}

			SplashScreenHelper.Close(0);
		}

		/// <summary>
		/// One-shot handler: the first change to the configured sensor collection unsubscribes this
		/// handler and starts a 500 ms timer that selects the first tree item. The delay gives the
		/// tree time to fill before the selection is made.
		/// </summary>
		private void OnConfiguredSensorsCollectionChanged (object pSender, NotifyCollectionChangedEventArgs pArgs)
		{
			Timer InitialSelectionTimer;
			// Remove event handler to avoid re-registration of timers
			ConfiguredObjects.Instance.Sensors.CollectionChanged -= OnConfiguredSensorsCollectionChanged;

			InitialSelectionTimer = new Timer();
			InitialSelectionTimer.Interval = 500;
			InitialSelectionTimer.Tick += OnTimedInitialSelection;
			InitialSelectionTimer.Start();
		}

		/// <summary>
		/// Stops its own timer first, so the initial selection is applied only once. The tree may
		/// still be empty at that point, in which case nothing is selected.
		/// </summary>
		private void OnTimedInitialSelection(object pSender, EventArgs pArgs)
		{
			(pSender as Timer).Stop();

			if (sensorListView.Items.Count > 0)
			{
				sensorListView.Items[0].Selected = true;
			}
		}

		/// <summary>
		/// Shows the evaluation-expired dialog once instance initialization completes.
		/// </summary>
		private void OnInstanceInitializationDone(object pSender, EventArgs pArgs)
		{
			EvaluationExpired.Instance.ShowDialog();
		}

		/// <summary>
		/// Drives the splash screen from startup stages. The progress bar value is the numeric
		/// value of the stage enum, and the text is that stage's translated name from the remote
		/// resource.
		/// </summary>
		private void OnWatchConfigStartupStageChanged (object pSender, StartupEventArgs pArgs)
		{
			SplashScreenHelper.ProgressBarValue = (int)pArgs.StartupStage;
			SplashScreenHelper.ApplyInformation (remoteResource1.GetEnumTranslation (pArgs.StartupStage.GetType(), pArgs.StartupStage.ToString()));
		}

		/// <summary>
		/// Status messages can arrive from any thread. Off the UI thread, the call is re-posted
		/// with BeginInvoke and returns, so the controls are touched only on the UI thread.
		/// </summary>
		private void ApplicationStatusMessageChanged(object pSender, ApplicationStatusEventArgs pArgs)
		{
			if(InvokeRequired)
			{
				InvokeApplicationStatusMessageChanged(pSender, pArgs);
				return;
			}

			toolStripStatusLabel1.Text = pArgs.Message;

			// When a message box is requested, the gauge is hidden and the cursor reset before
			// showing it. The method then returns without the gauge update below, so the gauge
			// stays hidden after an error.
			if(pArgs.ShowMessageInMessageBox == true)
			{
				Cursor = Cursors.Default;
				toolStripStatusGaugeBar.Visible = false;
				MessageBox.Show(pArgs.Message, pArgs.MessageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			#region Status Gauge
            // The gauge and the busy cursor move together: a visible gauge shows AppStarting, a
            // hidden one restores the default cursor.
            toolStripStatusGaugeBar.Visible = pArgs.GaugeVisible;
            Cursor = pArgs.GaugeVisible == true ? Cursors.AppStarting : Cursors.Default;
			#endregion
		}

        /// <summary>
        /// Rebuilds the main layout from the view settings. It supports three layouts: a split
        /// container placed directly in panel1; the split container inside a single tab; or
        /// separate sensors and data tabs. The action log tab is added to the tab layouts when
        /// ShowActionLog is set.
        /// </summary>
        private void UpdateMainView()
        {
            try
            {
                SuspendLayout();

                // Every host is emptied first, so no control stays in a previous layout's
                // container when it is placed again. statusStrip1 has to be re-added in each
                // branch because panel1 is cleared here.
                tabControlMainView.TabPages.Clear();
                sensorListView.Dock = DockStyle.Fill;

                userControlAnalyzeSensorData.Dock = DockStyle.Fill;

                panel1.Controls.Clear();
                splitContainer1.Panel1.Controls.Clear();
                splitContainer1.Panel2.Controls.Clear();

                tabPageSensors.Controls.Clear();
                tabPageData.Controls.Clear();

                tabPageSensorsWithData.Controls.Clear();

                if (Settings.Gui.View.UseSplittedPages == false)
                {
                    // Single page without the log: no tab control is used at all. The early return
                    // skips the log tab step, and the finally block still resumes layout.
                    if(Settings.Gui.View.ShowActionLog == false)
                    {
                        splitContainer1.Panel1.Controls.Add(sensorListView);
                        splitContainer1.Panel2.Controls.Add(userControlAnalyzeSensorData);

                        panel1.Controls.Add(splitContainer1);
                        panel1.Controls.Add(statusStrip1);
                        return;
                    }

                    // The tab control is hidden while its pages are rebuilt and shown again
                    // afterwards.
                    tabControlMainView.Visible = false;
                    tabControlMainView.TabPages.Clear();

                    splitContainer1.Panel1.Controls.Add(sensorListView);
                    splitContainer1.Panel2.Controls.Add(userControlAnalyzeSensorData);

                    tabPageSensorsWithData.Controls.Add(splitContainer1);

                    tabControlMainView.TabPages.Add(tabPageSensorsWithData);

                    panel1.Controls.Add(tabControlMainView);
                    panel1.Controls.Add(statusStrip1);

                    tabControlMainView.Visible = true;
                }
                else
                {
                    tabControlMainView.Visible = false;
                    tabControlMainView.TabPages.Clear();

                    tabPageSensors.Controls.Add(sensorListView);
                    tabPageData.Controls.Add(userControlAnalyzeSensorData);

                    tabControlMainView.TabPages.Add(tabPageSensors);
                    tabControlMainView.TabPages.Add(tabPageData);

                    panel1.Controls.Add(tabControlMainView);
                    panel1.Controls.Add(statusStrip1);

                    tabControlMainView.Visible = true;
                }

                // Only reached for the two tab layouts. The log tab is always appended after the
                // sensor pages.
                if (Settings.Gui.View.ShowActionLog)
                    tabControlMainView.TabPages.Add(tabPageLog);
            }
            finally
            {
                // ResumeLayout(true) runs even after an early return or an exception, so layout is
                // never left suspended.
                ResumeLayout(true);
            }
        }

        /// <summary>
        /// Posts the status update to the UI thread asynchronously; the calling thread does not
        /// wait for it.
        /// </summary>
        private void InvokeApplicationStatusMessageChanged(object pSender,ApplicationStatusEventArgs pArgs)
		{
			BeginInvoke(new MethodInvoker(delegate() {ApplicationStatusMessageChanged(pSender,pArgs);} ));
		}

		/// <summary>
		/// Shows a tray balloon for an application status message. Calls from other threads are
		/// re-posted to the UI thread. Nothing is shown when balloon tips are turned off in the
		/// settings.
		/// </summary>
		private void ApplicationStatusBalloonTip(object pSender, ApplicationStatusEventArgs pArgs)
		{
			MethodInvoker CallMe = null;

			if(InvokeRequired)
			{
				CallMe = delegate {ApplicationStatusBalloonTip(pSender, pArgs);};
				BeginInvoke(CallMe);
				return;
			}

			if(Settings.Gui.General.ShowBalloonTips == false) return;

			// The balloon title is only set for an authenticated Windows identity. Otherwise the
			// title left from the previous balloon is reused.
			WindowsIdentity WindowsIdent = WindowsIdentity.GetCurrent();

			if(WindowsIdent != null && WindowsIdent.IsAuthenticated == true)
			{
				systemTrayNotification.BalloonTipTitle = Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_BalloonTitle;
			}

			systemTrayNotification.BalloonTipIcon = ToolTipIcon.Info;

			systemTrayNotification.BalloonTipText = pArgs.Message;
			// Clicking the balloon restores the main window.
			systemTrayNotification.BalloonTipClicked += OnSystemTrayNotificationBalloonTipClicked;
			systemTrayNotification.ShowBalloonTip (10000);

		}

		/// <summary>
		/// Single-level cursor stack. A non-null cursor saves the current one and applies the new
		/// one; a null cursor restores the saved one. Example: Default, then set A (saves Default),
		/// then set B (saves A), then null leaves cursor A.
		/// </summary>
		private void OnApplicationStatusCursorChanged(object pSender, ApplicationStatusEventArgs pArgs)
		{
			if(pArgs.Cursor != null)
			{
				m_LastCursor = Cursor;
				Cursor = pArgs.Cursor;
				return;
			}

			Cursor = m_LastCursor;
		}

		/// <summary>
		/// Shows a tray balloon for a processed notification. It is skipped when the item does not
		/// ask for a balloon, when balloon tips are disabled, or when the message is empty.
		/// </summary>
		private void OnConfiguredObjectsInstanceNotificationItemProcessed (object pSender, NotificationItemEventArgs pArgs)
		{
			if(pArgs.NotificationItem.ShowBalloonTip == false)
			{
				return;
			}

			if(Settings.Gui.General.ShowBalloonTips == false)
			{
				return;
			}

			systemTrayNotification.BalloonTipIcon = ToolTipIcon.Info;

			// The title resource is formatted with the product word and the notification title. It
			// is then cut to 63 characters and the message to 254, keeping both within the tray
			// balloon's text limits.
			string TitleText = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_BalloonTitle, "Sentinel", pArgs.NotificationItem.NotificationTitle);
			
			systemTrayNotification.BalloonTipTitle = TitleText.Truncate(63);

			var Message = pArgs.NotificationItem.NotificationMessage.Truncate(254);
			if (String.IsNullOrEmpty(Message))
				return;

			systemTrayNotification.BalloonTipText = Message;

			// For actions tied to a sensor, the icon follows the sensor's status: Error, Ok and
			// Warning map to error, info and warning icons. Any other status ends the method
			// without a balloon.
			if(pArgs.NotificationItem is NotificationItemAction)
			{
				NotificationItemAction Action = pArgs.NotificationItem as NotificationItemAction;

				if (Action.AssociatedSensor != null)
				{
					switch (Action.AssociatedSensor.SensorData.StatusFlag)
					{
						case SensorStatus.Error:
							systemTrayNotification.BalloonTipIcon = ToolTipIcon.Error;
							break;
						case SensorStatus.Ok:
							systemTrayNotification.BalloonTipIcon = ToolTipIcon.Info;
							break;
						case SensorStatus.Warning:
							systemTrayNotification.BalloonTipIcon = ToolTipIcon.Warning;
							break;
						default:
							return;
					}

					systemTrayNotification.BalloonTipClicked += OnSystemTrayNotificationBalloonTipClicked;

					// For sensor actions the balloon is only shown to an authenticated Windows
					// identity. Other notification items skip this check.
					WindowsIdentity WindowsIdent = WindowsIdentity.GetCurrent();

					if (WindowsIdent == null) return;

					if (WindowsIdent.IsAuthenticated == false) return;
				}
			}

			systemTrayNotification.ShowBalloonTip(10000);
		}

		private void OnSystemTrayNotificationBalloonTipClicked(object pSender, EventArgs pArgs)
		{
			RestoreWindowState ();
		}
		/// <summary>
		/// Runs after the form has really closed. The tray icon is hidden so it does not linger in
		/// the tray, and the configured objects are stopped.
		/// </summary>
		private void OnMainFormClosed (object pSender, FormClosedEventArgs pEventArgspArgs)
		{
			systemTrayNotification.Visible = false;
			ApplicationStatus.Instance.Exited = true;
			ConfiguredObjects.Instance.Stop();
		}

		/// <summary>
		/// Decides between a real close and minimizing to the tray. Windows shutdown, Task Manager,
		/// an explicit exit, a disabled close hint and the Exit close setting all let the close
		/// proceed. Minimize cancels the close. AskOnClose asks the user.
		/// </summary>
		private void OnMainFormClosing (object pSender, FormClosingEventArgs pEventArgs)
		{
			bool EndEarly = false;

			try
			{
				#region Dialog Settings
				// The sensor filter is saved before any early return, so it is kept on every path,
				// including a shutdown.
				SensorViewHelper.SaveFilter (sensorListView.SelectedSensor);

				ApplicationStatus.Instance.Exited = true;

				if(pEventArgs.CloseReason == CloseReason.WindowsShutDown)
				{
					return;
				}

				if(pEventArgs.CloseReason == CloseReason.TaskManagerClosing)
				{
					return;
				}

				if(m_ApplicationExit == true)
				{
					return;
				}

				if(ApplicationStatus.Instance.ShowOnCloseHint == false)
				{
					return;
				}

				if(Settings.Gui.General.CloseOperation == CloseOperation.Exit)
				{
					return;
				}

				if(Settings.Gui.General.CloseOperation == CloseOperation.Minimize)
				{
					pEventArgs.Cancel = true;
					MinimizeToSystemTray();
					EndEarly = true;
					return;
				}
				#endregion

				#region Query for application exit if dialog has close button pressed
				if(Settings.Gui.General.CloseOperation == CloseOperation.AskOnClose)
				{
					CloseOperationReminder Reminder = new CloseOperationReminder();
					Reminder.Caption = Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_MinimizeApplication;
					Reminder.Text = string.Format(CultureInfo.CurrentCulture, Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_MinimizeApplication_Question, Application.ProductName).Trim();
					Reminder.ButtonOk.Text = Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_MinimizeApplication_Yes;
					Reminder.ButtonCancel.Text = Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_MinimizeApplication_No;
					Reminder.ShowInTaskbar = false;

					DialogResult Result = Reminder.ShowDialog(this);

					// OK means minimize. Any other result leaves Cancel unset, so the form closes.
					if(Result == DialogResult.OK)
					{
						pEventArgs.Cancel = true;
						MinimizeToSystemTray();
						EndEarly = true;
					}
				}
				#endregion
			}
			finally
			{
				// The finally block runs on every path. Column layout and settings are saved even
				// when the window only minimizes. Killing the 32-bit helper and saving the window
				// position happen only when EndEarly is false, that is when the form is really
				// closing.
				SensorViewHelper.SaveColumnConfig();
				Settings.Save();
				ApplicationStatus.Instance.Exited = true;

				if(EndEarly == false)
				{
					Sentinel32BitHostHelper.Kill32BitHostGui();

					WinFormsWindowPreferences.SaveWindowLocation(this);
				}
			}
		}

		/// <summary>
		/// Restores the saved window position and size before the form is shown.
		/// </summary>
		private void OnMainFormLoad (object pSender, EventArgs pEventArgs)
		{
			WinFormsWindowPreferences.LoadWindowLocation(this);
		}

		/// <summary>
		/// Brings the window back from the tray or from minimized state. It reapplies the state
		/// saved by MinimizeToSystemTray and clears the Exited flag that the closing handler set.
		/// </summary>
		private void RestoreWindowState()
		{
			if(Visible == false || ShowInTaskbar == false)
			{
				Visible = true;
				ShowInTaskbar = true;
			}

			WindowState = m_PreviousWindowState;
			Activate();
			ApplicationStatus.Instance.Exited = false;
		}

		/// <summary>
		/// The current state is saved before minimizing so RestoreWindowState can return to it.
		/// Example: maximized, then tray, then restore gives a maximized window again.
		/// </summary>
		private void MinimizeToSystemTray()
		{
			m_PreviousWindowState = WindowState;
			WindowState = FormWindowState.Minimized;
			Visible = false;
		}

		/// <summary>
		/// Explicit quit. The exit flag makes OnMainFormClosing skip the tray and ask logic.
		/// </summary>
		private void OnQuitMenuItemClick (object pSender, EventArgs pArgs)
		{
			m_ApplicationExit = true;
			Close();
		}

		/// <summary>
		/// The exit flag is false for the Minimize and AskOnClose settings, so the close is routed
		/// through the closing handler's minimize or ask logic. For Exit the flag is true and the
		/// form closes.
		/// </summary>
		private void OnMinimizeMenuItemClick(object sender, EventArgs e)
		{
			m_ApplicationExit = Settings.Gui.General.CloseOperation != CloseOperation.Minimize &&
			                    !(Settings.Gui.General.CloseOperation == CloseOperation.AskOnClose);
			Close();
		}

		private static void ShowApplicationSettings()
		{
			ShowApplicationSettings(SettingsTab.GeneralTab);
		}

		/// <summary>
		/// The dialog is disposed by the using block. Only its DialogResult is kept in the static
		/// flag.
		/// </summary>
		private static void ShowApplicationSettings(SettingsTab pSettingsTab)
		{
			using (ApplicationSettingsForm F = new ApplicationSettingsForm())
			{
				m_settingsChanged = F.ShowDialog(pSettingsTab).Equals(DialogResult.OK);
			}
		}

		private void OnSettingsMenuItemClick(object pSender, EventArgs pArgs)
		{
			ShowApplicationSettings();

			// The layout is rebuilt only when the dialog was confirmed with OK.
			if (m_settingsChanged) UpdateMainView();
		}

		/// <summary>
		/// Each time the menu opens, item 0 is replaced with a fresh create-new menu wired to
		/// OnMenuSensorTypeCreated. Edit is enabled only when something is selected in the tree.
		/// </summary>
		private void OnMenuSensorDropDownOpening (object pSender, EventArgs pArgs)
		{
			CreateNewTypeMenuStrip<Sensor> NewSensorMenu;

			NewSensorMenu = new CreateNewTypeMenuStrip<Sensor>(Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_CreateNew);
			NewSensorMenu.Image = Cysaren.ServerSentinel.GUI.Properties.Resources.new_16;

			menuSensor.DropDownItems.RemoveAt(0);
			menuSensor.DropDownItems.Insert(0, NewSensorMenu);

			NewSensorMenu.TypeCreated += OnMenuSensorTypeCreated;
			menuSensorEdit.Enabled = !(sensorListView.SelectedSensor == null);
		}

		private void OnMenuSensorEditClick (object pSender, EventArgs pArgs)
		{
			// Editing is blocked after the evaluation period ends. The dialog is reset using
			// whether the evaluation data is corrupted, then shown instead of the editor.
			if (EvaluationHelper.Expired)
			{
				EvaluationExpired.ResetInstance(!EvaluationHelper.Corrupted);
				EvaluationExpired.Instance.ShowDialog();
				return;
			}

			SensorViewHelper.Configure(sensorListView.SelectedSensor, sensorListView);
		}

		/// <summary>
		/// New sensors are added only once WatchConfig initialization is finished. Otherwise
		/// the create menu item is disabled. The instance is cloned with the factory's
		/// serialization data types before it is added.
		/// </summary>
		private void OnMenuSensorTypeCreated (object pSender, ContextCreateNewTypeEventArgs<Sensor> pArgs)
		{
			if (WatchConfig.Instance.InitializationFinished == false)
			{
				menuSensorCreate.Enabled = false;
				return;
			}

			Sensor Instance = pArgs.Instance.Clone (WatchConfig.InstanceFactory.DetermineSerializationDatatypes());

			SensorViewHelper.AddSensor(Instance, sensorListView);
		}

		private void OnContextMenuCreateGroup(object pSender, EventArgs pArgs)
		{
			SensorViewHelper.CreateNewGroup(sensorListView);
		}

		/// <summary>
		/// With one selected object, that item is deleted directly. With several, the user confirms
		/// first: the message lists the names of the selected sensors, and on Yes every selected
		/// sensor or group is deleted. The data view is cleared afterwards either way.
		/// </summary>
		private void OnContextMenuActionDelete(object pSender, EventArgs pArgs)
		{
			try
			{
				if (sensorListView.SelectedObject != null)
					SensorViewHelper.Delete(sensorListView.SelectedSensor, sensorListView, false);
				else
				{
					DialogResult Result = MessageBox.Show(Cysaren.ExtensionMethods.StringExtensions.FormatString(Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_OnContextMenuActionDelete, sensorListView.SelectedObjects.OfType<Sensor>().Select(x => x.Name).ToString(",")), Cysaren.ServerSentinel.GUI.Properties.Resources.MainForm_OnContextMenuActionDelete_Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

					if (Result == DialogResult.Yes)
					{
						sensorListView.SelectedObjects.OfType<IGroupSensor>().ToList().ForEach(x => SensorViewHelper.Delete(x, sensorListView, true));
					}
				}
			}
			finally
			{
				userControlAnalyzeSensorData.ClearView();
			}
		}

		/// <summary>
		/// Switches to the data tab. This only has a visible effect in the split-pages layout,
		/// where that tab is shown.
		/// </summary>
		private void OnContextMenuShowSensorData(object pSender, EventArgs pArgs)
		{
			tabControlMainView.SelectTab(tabPageData);
		}

		private void OnSensorListViewActionCreateInstance (object pSender, ContextCreateNewSensorEventArgs pArgs)
		{
			SensorViewHelper.AddSensor(pArgs.Instance, sensorListView);
		}

		/// <summary>
		/// Keeps the data view in step with the tree selection. A group clears the data filter and
		/// shows its sensor and group counts. A sensor becomes the filter when it differs from the
		/// current one, and its full group path becomes the title.
		/// </summary>
		private void OnSensorListViewSelectedSensorChanged (object pSender, EventArgs pArgs)
		{
			Sensor Sensor;
			string SensorName;
			SensorGroup ParentGroup;

			if (!sensorListView.SelectedSensor.IsSensor())
			{
				SensorGroup SelectedGroup = sensorListView.SelectedSensor as SensorGroup;
				ConfiguredObjects.Instance.SensorDataFilter = null;

				if (SelectedGroup != null)
					ApplicationStatus.Instance.SetMessage(false, "Sensors: {0}, Groups: {1}", SelectedGroup.Sensors.Count, SelectedGroup.SensorGroups.Count);

				userControlAnalyzeSensorData.SensorTitle = null;
				userControlAnalyzeSensorData.ClearView();
				return;
			}

			Sensor = sensorListView.SelectedSensor as Sensor;
			// Recording the id here lets OnSensorDataFilterProcessed tell that this selection is
			// already applied.
			m_TimerSelectedSensorId = Sensor != null ? Sensor.Id : -1;

			if (ConfiguredObjects.Instance.SensorDataFilter != Sensor)
			{
				userControlAnalyzeSensorData.ClearView();
				ConfiguredObjects.Instance.SensorDataFilter = Sensor;
			}

			#region SensorTitle
			SensorName = Sensor.Name;
			ParentGroup = Sensor.ParentGroup;

			// Walks up the parent groups and prefixes each name. Example: sensor Disk in group Web
			// inside group Servers gives "Servers / Web / Disk".
			while(ParentGroup != null)
			{
				SensorName = ParentGroup.Name + @" / " + SensorName;

				ParentGroup = ParentGroup.ParentGroup;
			}

			userControlAnalyzeSensorData.SensorTitle = SensorName;
			#endregion
		}

		/// <summary>
		/// Same evaluation check as the Edit menu, then opens the configuration for the selected
		/// item.
		/// </summary>
		private void OnSensorListViewActionConfigure (object pSender, EventArgs pArgs)
		{
			if (EvaluationHelper.Expired)
			{
				EvaluationExpired.ResetInstance(!EvaluationHelper.Corrupted);
				EvaluationExpired.Instance.ShowDialog();
				return;
			}

			SensorViewHelper.Configure(sensorListView.SelectedSensor, sensorListView);
		}

		private void OnSensorDataShown (object pSender, EventArgs pArgs)
		{
			tabControlMainView.SelectedTab = tabPageData;
		}

		/// <summary>
		/// Runs a check for the selection. A single sensor's result is shown in the data viewer.
		/// For a group, each sensor in Group.Sensors is checked with its result saved, and the
		/// group row is refreshed once all workers have been started.
		/// </summary>
		private void OnSensorListViewActionCheckNow (object pSender, EventArgs pArgs)
		{
			IGroupSensor SelectedSensor = sensorListView.SelectedSensor;

			if (SelectedSensor == null) return;

			if (SelectedSensor as Sensor != null)
			{
				var SensorWorker = new ThreadedSensorCheck(this, SelectedSensor as Sensor, ThreadCheckResultBehaviour.DisplayInSensorDataViewer);
				SensorWorker.CheckPerformed += OnThreadedSensorCheckCheckPerformed;
				ApplicationStatus.Instance.CursorSet(Cursors.AppStarting);
				SensorWorker.Start (); 
				return;
			}

			var Group = SelectedSensor as SensorGroup;

			if (Group != null)
			{
				using (IEnumerator<Sensor> IterateSensors = Group.Sensors.GetEnumerator())
				{
					while (IterateSensors.MoveNext())
					{
						var SensorWorker = new ThreadedSensorCheck(this, IterateSensors.Current, ThreadCheckResultBehaviour.Save);
						SensorWorker.CheckPerformed += OnThreadedSensorCheckCheckPerformed;
						ApplicationStatus.Instance.CursorSet(Cursors.AppStarting);
						SensorWorker.Start (); 
					}
				}

				sensorListView.RefreshGroup (Group, true);
			}
		}

		private void OnSensorListViewActionClone (object pSender, EventArgs pArgs)
		{
			SensorViewHelper.Duplicate(sensorListView.SelectedSensor, sensorListView);

			if (sensorListView.SelectedSensor.ParentGroup != null)
			{
				sensorListView.InitializeView();
			}
		}

		/// <summary>
		/// Handles a finished check according to the behaviour given when the worker was created.
		/// In every case, including DoNothing, the originating sensor then recomputes its
		/// availability, last check time and status, and its tree row is refreshed.
		/// </summary>
		private void OnThreadedSensorCheckCheckPerformed (object pSender, ThreadedEventArgs pArgs)
		{
			Sensor Sensor;

			switch (pArgs.ThreadCheckResultBehaviour)
			{
					#region DoNothing
				case ThreadCheckResultBehaviour.DoNothing:
					break;
					#endregion

					#region Save
				case ThreadCheckResultBehaviour.Save:
					Sensor.PersistCheckResult(pArgs.SensorData, false);
					break;
					#endregion

					#region DisplayInSensorDataViewer
				case ThreadCheckResultBehaviour.DisplayInSensorDataViewer:
					ApplicationStatus.Instance.CursorReset();
					// The viewer is a single shared instance. If it is already open, only its data
					// is replaced; otherwise it is shown modally over this form.
					SensorDataViewer.Instance.SensorData = pArgs.SensorData;

					if (!SensorDataViewer.Instance.Visible)
						SensorDataViewer.Instance.ShowDialog(this);
					break;
					#endregion

					#region SaveAndDisplayInSensorDataViewer
				case ThreadCheckResultBehaviour.SaveAndDisplayInSensorDataViewer:
					Sensor.PersistCheckResult(pArgs.SensorData, false);
					ApplicationStatus.Instance.CursorReset();
					SensorDataViewer.Instance.SensorData = pArgs.SensorData;

					if (!SensorDataViewer.Instance.Visible)
						SensorDataViewer.Instance.ShowDialog(this);
					break;
					#endregion

			}

			Sensor = pArgs.SensorData.DataOrigin;

            Sensor.DetermineSyncAvailabilityLastCheckTimeAndStatus();

			sensorListView.RefreshObject (Sensor);
		}

		/// <summary>
		/// Restarts the debounce timer only when a single sensor is selected and it is not the one
		/// the filter was last set for. Example: the filter was last set for sensor 5 and sensor 7
		/// is now selected, so the timer restarts and 750 ms later the filter moves to 7.
		/// </summary>
		private void OnSensorDataFilterProcessed (object pSender, EventArgs pArgs)
		{
			long SelectedSensorId = -1;

			if(sensorListView.SelectedSensor == null)
				SelectedSensorId = -1;
			else
			if(SensorViewHelper.IsSensor(sensorListView.SelectedSensor))
				SelectedSensorId = (sensorListView.SelectedSensor as Sensor).Id;

			if(SelectedSensorId == -1)
				return;

            if (m_TimerSelectedSensorId == SelectedSensorId) return;

			TriggerSelectionTimer();
		}

		/// <summary>
		/// Stopping before starting resets the interval, so a burst of calls fires only once, 750
		/// ms after the last call.
		/// </summary>
		private void TriggerSelectionTimer()
		{
			if (FilterTimer.Enabled)
				FilterTimer.Stop();

			FilterTimer.Start();
		}

		/// <summary>
		/// Applies the current selection as the data filter and records its id. A group or empty
		/// selection gives a null filter and the id -1.
		/// </summary>
		private void OnTimerTick(object pSender, EventArgs pArgs)
		{
		    Sensor SelectedSensor = null;

		    FilterTimer.Stop();

			if (SensorViewHelper.IsSensor(sensorListView.SelectedSensor))
				SelectedSensor = sensorListView.SelectedSensor as Sensor;

			m_TimerSelectedSensorId = SelectedSensor != null ? SelectedSensor.Id : -1;
			ConfiguredObjects.Instance.SensorDataFilter = SelectedSensor;
		}

		/// <summary>
		/// Shows the branded or the standard about dialog, depending on the settings, and then
		/// shows the main window.
		/// </summary>
		private void OnHelpInfoToolStripMenuItemClick(object pSender, EventArgs pArgs)
		{
			if (ApplicationSettings.IsBrandingVersion)
			{
				BrandingAboutDialog.Instance.ShowDialog ();
			}
			else
			{
				InformationForm.Instance.ShowDialog ();
			}

			Show ();
		}

		private void OnCheckForUpdateToolStripMenuItemClick(object pSender, EventArgs pArgs)
		{
			CheckForUpdate.ShowDialog(Handle);			
		}

		private void OnGettingStartedToolStripMenuItemClick (object pSender, EventArgs pArgs)
		{
			StaticUtils.ShowHelp (this, WatchConfig.ApplicationHelpFile, RefreshSettingsControl.RefreshSettingsTab);
		}

		private void OnhelpIndexToolStripMenuItemClick (object pSender, EventArgs pArgs)
		{
			StaticUtils.ShowHelp (this, WatchConfig.ApplicationHelpFile);
		}

		private void OnSensorListViewKeyUp(object pSender, KeyEventArgs pArgs)
		{
			if (pArgs.Control)
			{
				switch (pArgs.KeyCode)
				{
					case Keys.E:
						Exporter.ExportSensors (pArgs.Shift, sensorListView.Objects, sensorListView.SelectedObjects);
						pArgs.Handled = true;
						break;
					case Keys.I:
						Exporter.ImportSensors();
						pArgs.Handled = true;
						break;
				}
			}
			base.OnKeyUp(pArgs);
		}

		private void OnExportSensorsToolStripMenuItemClick(object pSender, EventArgs pArgs)
		{
			Exporter.ExportSensors (false, sensorListView.Objects, sensorListView.SelectedObjects);
		}

		/// <summary>
		/// Subscribes before starting the import so the completion event is not missed.
		/// </summary>
		private void OnImportSensorsToolStripMenuItemClick(object pSender, EventArgs pArgs)
		{
			Exporter.ImportFinished += OnExporterImportFinished;
			Exporter.ImportSensors();
		}

		/// <summary>
		/// Creating and disposing a TreeViewRecreate rebuilds the sensor tree after an import.
		/// Unsubscribing afterwards keeps a later import from adding a second handler.
		/// </summary>
		private void OnExporterImportFinished(object sender, EventArgs e)
		{
			TreeViewRecreate Recreate = new TreeViewRecreate(sensorListView);
			Recreate.Dispose ();
			Exporter.ImportFinished -= OnExporterImportFinished;
		}

		private void OnExitServerSentinelSystemTrayMenuItemClick(object pSender, EventArgs pArgs)
		{
			m_ApplicationExit = true;
			Close();
		}

		private void OnOpenServerSentinelSystemTrayMenuItemClick(object pSender, EventArgs pArgs)
		{
			RestoreWindowState();
		}

		/// <summary>
		/// A left click toggles between tray and window; a right click opens the tray context menu
		/// at the pointer.
		/// </summary>
		private void OnSystemTrayNotificationMouseClick(object pSender, MouseEventArgs pArgs)
		{
			switch (pArgs.Button)
			{
				case MouseButtons.Left:
					if (WindowState != FormWindowState.Minimized)
					{
						MinimizeToSystemTray();
						break;
					}

					RestoreWindowState();
					break;

				case MouseButtons.Right:
					systemTrayContextMenu.Show(MousePosition);
					break;
			}
		}

		/// <summary>
		/// Starts a full-screen Remote Desktop session to the sensor's target. Only the part before
		/// the first ';' and then before the first ',' is used. Example: "srv01;3389,x" becomes
		/// "srv01", giving "/v:srv01 /f". It returns false without starting anything for a local
		/// host, or for a target with whitespace or quotes, which would break the single argument.
		/// </summary>
		private static bool CreateRDP(IGroupSensor pSensor)
		{
			string Command = @"mstsc.exe";
			string Target = pSensor.Target;

			if (Target.Contains(';'))
			{
				Target = Target.Split(new [] {';'})[0];
			}

			if (Target.Contains(','))
			{
				Target = Target.Split(new [] {','})[0];
			}

			if (Network.IsLocalHost(Target))
			{
                return false;
			}

			if (Target.Any(c => char.IsWhiteSpace(c) || c == '"'))
			{
				return false;
			}

			string Parameter = @"/v:" + Target;
			Parameter += @" /f";

			// Disposing the Process object only releases the handle; the started Remote Desktop
			// client keeps running.
			using(Process P = new Process())
			{
				P.StartInfo = new ProcessStartInfo(Command, Parameter);
				P.Start();
			}

			return true;
		}

		private void OnSensorListViewActionCreateRDP(object pSender, EventArgs pArgs)
		{
			CreateRDP(sensorListView.SelectedSensor);
		}

		private void OnToolStripServiceStatusClick(object pSender, EventArgs pArgs)
		{
			ShowApplicationSettings(SettingsTab.ServiceTab);
		}

		/// <summary>
		/// Ctrl+Alt+Shift+E throws a test exception, which exercises the unhandled-exception
		/// reporting path.
		/// </summary>
		private void OnMainFormKeyDown(object pSender, KeyEventArgs pArgs)
		{
			if (pArgs.Control && pArgs.Alt && pArgs.Shift && pArgs.KeyCode == Keys.E)
				throw new TestException("Test Message Exception Block");
		}

		private void OnDontPanicToolStripMenuItemClick(object sender, EventArgs pArgs)
		{
			Process.Start(ApplicationSettings.PublisherUrl);
		}

		/// <summary>
		/// Delete and edit in the group menu are enabled only when the selected item is a group,
		/// not a sensor, and disabled when nothing is selected.
		/// </summary>
		private void OnSensorGroupsToolStripMenuItemDropDownOpening(object pSender, EventArgs pArgs)
		{
			bool Enable;

			if (sensorListView.SelectedSensor == null)
			{
				deleteGroupToolStripMenuItem.Enabled =
					editGroupToolStripMenuItem.Enabled = false;
				return;
			}

			deleteGroupToolStripMenuItem.Enabled =
			editGroupToolStripMenuItem.Enabled = Enable = !(sensorListView.SelectedSensor.IsSensor());
		}

		private void OnCreateNewGroupToolStripMenuItemClick(object sender, EventArgs pArgs)
		{
			SensorViewHelper.CreateNewGroup(sensorListView);
		}

		private void OnDeleteGroupToolStripMenuItemClick(object sender, EventArgs pArgs)
		{
			SensorViewHelper.Delete(sensorListView.SelectedSensor, sensorListView, false);
		}

		private void OnEditGroupToolStripMenuItemClick(object sender, EventArgs pArgs)
		{
			SensorViewHelper.Configure(sensorListView.SelectedSensor, sensorListView);
		}

        private void OnadioToolStripMenuItemSplittedPagesClick(object pSender, EventArgs pArgs)
        {
            Settings.Gui.View.UseSplittedPages = true;

            UpdateMainView();
        }

        private void OnRadioToolStripMenuItemSinglePageClick(object pSender, EventArgs pArgs)
        {
            Settings.Gui.View.UseSplittedPages = false;

            UpdateMainView();
        }

        private void OnToolStripMenuItemShowActionLogClick(object pSender, EventArgs pArgs)
        {
            Settings.Gui.View.ShowActionLog = !Settings.Gui.View.ShowActionLog;

            toolStripMenuItemShowActionLog.Checked = Settings.Gui.View.ShowActionLog;

            UpdateMainView();
        }

        /// <summary>
        /// Syncs the check marks with the current view settings each time the menu opens, so they
        /// match changes made through the settings dialog.
        /// </summary>
        private void OnContextMenuStripViewConfigurationOpening(object pSender, CancelEventArgs pArgs)
        {
            toolStripMenuItemShowActionLog.Checked = Settings.Gui.View.ShowActionLog;
            radioToolStripMenuItemSinglePage.Checked = !Settings.Gui.View.UseSplittedPages;
            radioToolStripMenuItemSplittedPages.Checked = Settings.Gui.View.UseSplittedPages;
        }

		private void OnDatabaseMigrationToolStripMenuItemClick(object sender, EventArgs e)
		{
			// The migration dialog is shown modally and disposed when it closes.
			using (MigrationForm MigrationForm = new MigrationForm(MigrationTypes.ManualFromMainWindow))
			{
				MigrationForm.ShowDialog();
			}
		}

		/// <summary>
		/// Disposes the designer components container when disposing, then defers to the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

    }
}
