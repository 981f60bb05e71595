/*
 * A WinForms control that shows the state of the Windows service held in
 * ApplicationSettings.ServiceController on a chosen host, starts or stops that service, and adds a
 * plugin library. A timer and the VisibleChanged handler call UpdateServiceInfo, which redraws the
 * buttons and status text only when the status differs from m_LastServiceStatus. Start and stop
 * run the service call on the static WorkerThread while the UI thread waits up to 60 seconds for
 * it, then sets the buttons from a fresh status query. Adding an extension can first stop a
 * running service, then loads the library on a BackgroundWorker and reports back on the UI thread
 * through BeginInvoke and AddExtensionFinished. Editing the host text points the controller at
 * another machine and restarts the timer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Jam.ServiceProcess;
using System.Threading;
using System.Reflection;
using System.Globalization;
using System.Linq;
using System.ServiceProcess;

using log4net;

using NHibernate.Util;

using Cysaren.DataModel;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.DataModel.UserControls;

using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.GUI.Resources;
using Cysaren.ServerSentinel.Configuration;



namespace Cysaren.ServerSentinel.GUI.Configuration
{
	public partial class UserControlServiceStatus : UserControl
	{
		#region private constants

		private static readonly ILog logger = LogManager.GetLogger( typeof( UserControlServiceStatus ) );

		#endregion

		#region private members

		/// <summary>
		/// Static, so every instance of this control shares one slot; it holds the thread from the
		/// latest start or stop request, which the Wait methods join.
		/// </summary>
		private static Thread WorkerThread;
		/// <summary>
		/// Created on first use by the BackgroundWorkerAddPlugin property, so its handlers are
		/// attached only once.
		/// </summary>
		private BackgroundWorker m_BackgroundWorkerAddPlugin;

		// The value if NULL if we did not get the service status so far
		// Else it contains the last known service status
		private ServiceControllerStatus? m_LastServiceStatus = null;

		#endregion

		#region constructors

		public UserControlServiceStatus()
		{
			InitializeComponent();

			this.netComputerComboBox1.Visible = true;

			// When the host box has entries but nothing is selected, the local host entry is
			// selected. Setting Text can raise TextChanged, which calls ChangeHost unless
			// SuppressTextChanged is set.
			if( netComputerComboBox1.SelectedItem == null && netComputerComboBox1.Items.Any() )
			{
				netComputerComboBox1.SelectedItem = netComputerComboBox1.LocalHostItem;
				netComputerComboBox1.Text = netComputerComboBox1.LocalHostItem.Text;
			}
		}

		#endregion

		#region private methods

		private void OnButtonStartServiceClick( Object pSender, EventArgs pArgs )
		{
			WaitForStartService();
		}


		/// <summary>
		/// Blocks the UI thread: both buttons are disabled, the worker is started, then the thread
		/// waits for it and sets the buttons from the status actually reported.
		/// </summary>
		private void WaitForStartService()
		{
			this.Cursor = Cursors.WaitCursor;

			SetButtonsEnable( ButtonDisplayState.Disable );

			StartService();

			// Check if the worker thread is null. This might be the case because there was an exception in StartService
			if( WorkerThread != null )
				WorkerThread.Join( 60 * 1000 );  // Block for at most 60 seconds

			// A service still in StartPending after the 60 seconds is not Running, so the Stopped
			// layout (Start enabled, Stop disabled) is shown.
			if( Service.GetServiceStatus( ApplicationSettings.ServiceController.ServiceName, ApplicationSettings.ServiceController.MachineName ) == ServiceControllerStatus.Running )
			{
				SetButtonsEnable( ButtonDisplayState.Started );
			}
			else
			{
				SetButtonsEnable( ButtonDisplayState.Stopped );
			}

			this.Cursor = Cursors.Default;
		}


		private void StartService()
		{
			// A disabled service cannot be started, so only a message is shown and no thread is
			// created.
			if( Service.GetServiceStartTyp( ApplicationSettings.ServiceController.ServiceName, ApplicationSettings.ServiceController.MachineName ) == ServiceStartMode.Disabled )
			{
				InvokeSetStatusLabel( String.Format( CultureInfo.CurrentCulture, Properties.Resources.ServiceDisabled, ApplicationSettings.ServiceController.DisplayName ) );
				return;
			}

			WorkerThread = new Thread( () =>
			{
				try
				{
					Service.SimpleStartService( ApplicationSettings.ServiceController.ServiceName, ApplicationSettings.ServiceController.MachineName );
				}
				catch( System.ComponentModel.Win32Exception e )
				{
					logger.InfoFormat( "Could not start the service. Original Message: {0}", e.Message );
					logger.Debug( e );

					// This runs on the worker thread, so the text goes through
					// InvokeSetStatusLabel. BeginInvoke only posts it, so while the UI thread is
					// blocked in Join the text appears once Join returns and the message loop runs
					// again.
					InvokeSetStatusLabel( String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsServiceUnableToStart, e.Message ) );
				}
				catch( System.InvalidOperationException excption )
				{
					logger.ErrorFormat( "Could not start the service. Original Message: {0}", excption.Message );
					logger.Debug( excption );

					InvokeSetStatusLabel( String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsServiceUnableToStart, excption.Message ) );
				}
			} );
			WorkerThread.Start();
		}


		private void OnButtonStopServiceClick( Object pSender, EventArgs pArgs )
		{
			WaitForStopService();
		}


		public void WaitForStopService()
		{
			this.Cursor = Cursors.WaitCursor;

			SetButtonsEnable( ButtonDisplayState.Disable );
			StopService();

			// Check if the worker thread is null. This might be the case because there was an exception in StopService
			if( WorkerThread != null )
				WorkerThread.Join( 60 * 1000 );  // Block for at most 60 seconds

			if( Service.GetServiceStatus( ApplicationSettings.ServiceController.ServiceName, ApplicationSettings.ServiceController.MachineName ) == ServiceControllerStatus.Stopped )
			{
				SetButtonsEnable( ButtonDisplayState.Stopped );
			}
			else
			{
				SetButtonsEnable( ButtonDisplayState.Started );
			}

			this.Cursor = Cursors.Default;
		}


		private void StopService()
		{
			// While the previous worker is in the Running state no new thread is made;
			// WaitForStopService then joins that existing thread.
			if( WorkerThread != null && WorkerThread.ThreadState == System.Threading.ThreadState.Running )
				return;

			WorkerThread = new Thread( () =>
			{
				try
				{
					Service.SimpleStopService( ApplicationSettings.ServiceController.ServiceName, ApplicationSettings.ServiceController.MachineName );
				}
				catch( System.ComponentModel.Win32Exception excption )
				{
					logger.InfoFormat( "Could not start the service. Original Message: {0}", excption.Message );
					logger.Debug( excption );

					InvokeSetStatusLabel( String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsServiceUnableToStart, excption.Message ) );
				}
				catch( System.InvalidOperationException excption )
				{
					logger.ErrorFormat( "Could not stop the service because the requested name \"{0}\" is not in the DB", excption.Message );
					logger.Debug( excption );

					InvokeSetStatusLabel( String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsServiceUnableToStart, excption.Message ) );
				}
			} );
			WorkerThread.Start();
		}


		/// <summary>
		/// Polls the service and redraws the controls only on a change of status. Example: Running
		/// then Running again returns early on the second tick; Running then StopPending disables
		/// all three buttons.
		/// </summary>
		private void UpdateServiceInfo()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				
				ServiceController sc = ApplicationSettings.ServiceController;

				// Get the current service info (this may time out in case the service is not running)
				sc.Refresh();
				ServiceControllerStatus serviceStatus = sc.Status;

				if( m_LastServiceStatus != null )
				{
					// The early return still passes through finally, so the cursor is reset.
					if ( m_LastServiceStatus == serviceStatus )
						return;
				}

				// Store the last known service status
				m_LastServiceStatus = serviceStatus;

				switch( serviceStatus )
				{
					case ServiceControllerStatus.Stopped:
						// Buttons
						buttonStartService.Enabled = true;
						buttonStopService.Enabled = false;

						textBoxStatus.Text = Properties.Resources.UserControlSettingsServiceStopped;

						// Adding an extension is allowed only when the host box is empty, the same
						// case ChangeHost maps to localhost.
						buttonAddExtension.Enabled = netComputerComboBox1.Text.ToUpperInvariant().Equals( "" );
						break;

					// In all pending states every button is disabled until a settled state is read
					// on a later tick.
					case ServiceControllerStatus.StartPending:
						// Buttons
						buttonStartService.Enabled = false;
						buttonStopService.Enabled = false;

						textBoxStatus.Text = Properties.Resources.UserControlSettingsServiceStartPending;

						buttonAddExtension.Enabled = false;
						break;

					case ServiceControllerStatus.StopPending:
						// Buttons
						buttonStartService.Enabled = false;
						buttonStopService.Enabled = false;

						textBoxStatus.Text = Properties.Resources.UserControlSettingsServiceStopPending;

						buttonAddExtension.Enabled = false;
						break;

					case ServiceControllerStatus.Running:
						buttonStartService.Enabled = false;
						buttonStopService.Enabled = true;

						buttonAddExtension.Enabled = netComputerComboBox1.Text.ToUpperInvariant().Equals( "" );

						textBoxStatus.Text = Properties.Resources.UserControlSettingsServiceRunning;
						break;

					case ServiceControllerStatus.ContinuePending:
						textBoxStatus.Text = Properties.Resources.UserControlSettingsServiceContinuePending;

						buttonStartService.Enabled = false;
						buttonStopService.Enabled = false;

						buttonAddExtension.Enabled = false;
						break;

					case ServiceControllerStatus.PausePending:
						textBoxStatus.Text = Properties.Resources.UserControlSettingsServicePausePending;

						buttonStartService.Enabled = false;
						buttonStopService.Enabled = false;

						buttonAddExtension.Enabled = false;
						break;

					// A paused service can be stopped but not started from here.
					case ServiceControllerStatus.Paused:
						textBoxStatus.Text = Properties.Resources.UserControlSettingsServicePaused;

						buttonStartService.Enabled = false;
						buttonStopService.Enabled = true;
						buttonAddExtension.Enabled = netComputerComboBox1.Text.ToUpperInvariant().Equals( "" );
						break;

					// Any other value leaves the controls as they are, though m_LastServiceStatus
					// was already updated.
					default:
						break;
				}
			}
			catch( Exception pExc )
			{
				// Clearing the last status makes the next successful read redraw whatever it
				// finds.
				m_LastServiceStatus = null;

				// Polling stops here; it resumes only when ChangeHost starts the timer or
				// VisibleChanged re-enables it.
				timerGetServiceStatus.Stop();

				textBoxStatus.Text = String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsServiceException, pExc.Message );

				// Buttons
				buttonStartService.Enabled = false;
				buttonStopService.Enabled = false;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}


		/// <summary>
		/// Fires every 5000 ms as set in InitializeComponent.
		/// </summary>
		private void OnTimerGetServiceStatusTick( object pSender, EventArgs pArgs )
		{
			UpdateServiceInfo();
		}


		private void OnButtonCopyToClipboardClick( Object pSender, EventArgs pArgs )
		{
			try
			{
				Clipboard.SetText( textBoxStatus.Text );
			}
			catch( System.Runtime.InteropServices.ExternalException e )
			{
				MessageBox.Show( String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsCouldNotCopyToClipboardReason, e.Message ),
							Properties.Resources.UserControlSettingsCouldNotCopyToClipboardCaption,
							MessageBoxButtons.OK, MessageBoxIcon.Information );
			}

			// The button is hidden after any attempt, successful or not; OnExtensionAddFailure is
			// what shows it.
			buttonToClipboard.Visible = false;
		}


		private BackgroundWorker BackgroundWorkerAddPlugin
		{
			get
			{
				if( m_BackgroundWorkerAddPlugin == null )
				{
					m_BackgroundWorkerAddPlugin = new BackgroundWorker();
					m_BackgroundWorkerAddPlugin.DoWork += new DoWorkEventHandler( OnBackgroundWorkerAddPluginDoWork );
					m_BackgroundWorkerAddPlugin.RunWorkerCompleted += new RunWorkerCompletedEventHandler( OnBackgroundWorkerAddPluginRunWorkerCompleted );
				}
				return m_BackgroundWorkerAddPlugin;
			}
		}


		private void OnBackgroundWorkerAddPluginRunWorkerCompleted( object sender, RunWorkerCompletedEventArgs pArgs )
		{
			// An exception thrown by AddPluginLibrary in DoWork arrives here as Error; each
			// outcome is posted to its UI handler with BeginInvoke.
			if( pArgs.Error != null )
			{
				BeginInvoke( new ExtensionAdded<Exception>( OnExtensionAddFailure ), pArgs.Error );
				return;
			}

			// If DoWork received no AddPluginObject, Result stays null and the success handler
			// gets a null filename.
			BeginInvoke( new ExtensionAdded<string>( OnExtensionAddSuccessful ), pArgs.Result );
		}


		/// <summary>
		/// Runs on a thread-pool thread, so it touches no controls; the library name is passed back
		/// through Result.
		/// </summary>
		private void OnBackgroundWorkerAddPluginDoWork( object pSender, DoWorkEventArgs pArgs )
		{
			AddPluginObject args = pArgs.Argument as AddPluginObject;
			if( args != null )
			{
				WatchConfig.Instance.AddPluginLibrary( args.Path, args.Name );
				pArgs.Result = args.Name;
			}
		}


		/// <summary>
		/// Asks about stopping only when the last known status is Running. With an unknown (null)
		/// or any other status there is no prompt and the dialog opens straight away. No aborts,
		/// Yes runs the blocking stop first.
		/// </summary>
		private void OnButtonAddExtensionClick( Object pSender, EventArgs pArgs )
		{
			DialogResult r = DialogResult.None;

			// If the service is running, ask the user if it should be stopped.
			if( m_LastServiceStatus != null && m_LastServiceStatus == ServiceControllerStatus.Running )
			{
				r = MessageBox.Show( Properties.Resources.UserControlSettingsMessageServiceStillRunning,
					Properties.Resources.UserControlSettingsMessageServiceStillRunningHeadline, MessageBoxButtons.YesNo, MessageBoxIcon.Information );
			}

			// What to do?
			if( r == DialogResult.No )
			{
				// Do nothing, just return
				return;
			}

			if( r == DialogResult.Yes )
				WaitForStopService();

			const string extensionFilter = "Data Extension Library (Sentinel*.dll)";

			ApplicationStatus.Instance.Message = String.Format( CultureInfo.CurrentCulture, Properties.Resources.MainForm_SelectSentinelLibraryAssembly, extensionFilter );

			FormBrowseSensors.Instance.ClearList();
			DialogResult dr = FormBrowseSensors.Instance.ShowDialog( this );
			// The current directory is reset to the folder of the executing assembly after the
			// dialog, whatever the user chose.
			Environment.CurrentDirectory = Path.GetDirectoryName( Assembly.GetExecutingAssembly().Location );

			if( dr != DialogResult.OK )
			{
				ApplicationStatus.Instance.Message = null;
				return;
			}

			string filename = FormBrowseSensors.Instance.SelectedAssemblyFilename;

			// Host box, status text and button panel stay disabled until OnExtensionAddSuccessful
			// or OnExtensionAddFailure enables them again. Because the add button sits in that
			// panel, it cannot start the worker a second time while it is busy.
			ApplicationStatus.Instance.CursorSet( Cursors.AppStarting );
			netComputerComboBox1.Enabled = false;
			textBoxStatus.Enabled = false;
			panelControls.Enabled = false;

			// Subscribers are told before the library load starts, not after.
			if( AddExtension != null )
				AddExtension( this, new EventArgs() );

			BackgroundWorkerAddPlugin.RunWorkerAsync( new AddPluginObject( FormBrowseSensors.Instance.SelectedAssemblyPath, filename ) );
		}


		// Delegate for querying the result of the background process
		private delegate void ExtensionAdded<T>( T pParameter );

		/// <summary>
		/// Raised on the UI thread just before the background library load begins.
		/// </summary>
		public event EventHandler AddExtension;
		/// <summary>
		/// Carries the filename on success or the exception on failure.
		/// </summary>
		public event EventHandler<AddExtensionFinishEventArgs> AddExtensionFinished;


		private void OnExtensionAddSuccessful( string pFilename )
		{
			netComputerComboBox1.Enabled = true;
			textBoxStatus.Enabled = true;
			panelControls.Enabled = true;

			ApplicationStatus.Instance.CursorReset();
			// Reports success through the shared ApplicationStatus rather than the control's own
			// status box.
			ApplicationStatus.Instance.SetMessage( Properties.Resources.MainForm_SuccessfullyAddedLibrary, pFilename );

			// Fire finish event
			if( AddExtensionFinished != null )
				AddExtensionFinished( this, new AddExtensionFinishEventArgs( pFilename ) );
		}


		private void OnExtensionAddFailure( Exception pExc )
		{
			netComputerComboBox1.Enabled = true;
			textBoxStatus.Enabled = true;
			panelControls.Enabled = true;

			ApplicationStatus.Instance.CursorReset();

			String mess = Properties.Resources.UserControlSettingsCouldNotAddExtension;
			// The status box gets two lines, a fixed headline and the reason built from the
			// exception message; the clipboard button is then shown so the user can copy them.
			textBoxStatus.Text = mess + Environment.NewLine +
				String.Format( CultureInfo.CurrentCulture, Properties.Resources.UserControlSettingsCouldNotAddExtensionReason, pExc.Message );

			ApplicationStatus.Instance.SetMessage( mess );

			buttonToClipboard.Visible = true;

			if( AddExtensionFinished != null )
				AddExtensionFinished( this, new AddExtensionFinishEventArgs( pExc ) );
		}


		/// <summary>
		/// Callable from any thread: off the UI thread it posts SetStatusLabel without waiting, on
		/// the UI thread it sets the text directly.
		/// </summary>
		protected void InvokeSetStatusLabel( string pText )
		{
			if( this.InvokeRequired )
				BeginInvoke( new ExtensionAdded<String>( SetStatusLabel ), pText );
			else
				textBoxStatus.Text = pText;
		}


		private void SetStatusLabel( string pText )
		{
			textBoxStatus.Text = pText;
		}


		private void SetCursorState( Cursor pCursor )
		{
			this.Cursor = pCursor;
		}


		/// <summary>
		/// Only the start and stop buttons are changed; the add-extension button keeps whatever
		/// UpdateServiceInfo or ChangeHost gave it.
		/// </summary>
		private void SetButtonsEnable( ButtonDisplayState pState )
		{
			switch( pState )
			{
				case ButtonDisplayState.Enabled:
					buttonStartService.Enabled = true;
					buttonStopService.Enabled = true;
					break;

				case ButtonDisplayState.Disable:
					buttonStartService.Enabled = false;
					buttonStopService.Enabled = false;
					break;

				case ButtonDisplayState.Started:
					buttonStartService.Enabled = false;
					buttonStopService.Enabled = true;
					break;

				case ButtonDisplayState.Stopped:
					buttonStartService.Enabled = true;
					buttonStopService.Enabled = false;
					break;

				default:
					break;
			}
		}


		private void OnUserControlServiceStatusVisibleChanged( object pSender, EventArgs pArgs )
		{
			// In the designer no service is queried.
			if ( this.DesignMode )
				return;

			// On becoming visible the status is read at once instead of waiting up to one timer
			// interval; the timer then runs only while the control is visible.
			if ( this.Visible )
				UpdateServiceInfo();

			timerGetServiceStatus.Enabled = this.Visible;
		}

		#endregion

		#region public interface


		/// <summary>
		/// When true, edits in the host box do not call ChangeHost, so a caller can set the text
		/// without switching the target machine.
		/// </summary>
		public bool SuppressTextChanged { get; set; }


		/// <summary>
		/// An empty host text means localhost and allows adding extensions; any other text targets
		/// that machine and disables adding. m_LastServiceStatus is left as it is, so the next tick
		/// redraws only if the new host reports a different status.
		/// </summary>
		public void ChangeHost()
		{
			if( LicenseManager.UsageMode == LicenseUsageMode.Designtime )
				return;

			if( netComputerComboBox1.Text.ToUpperInvariant().Equals( "" ) )
			{
				ApplicationSettings.ServiceController.MachineName = "localhost";
				buttonAddExtension.Enabled = true;
			}
			else
			{
				ApplicationSettings.ServiceController.MachineName = netComputerComboBox1.Text;
				buttonAddExtension.Enabled = false;
			}
			
			timerGetServiceStatus.Start();
		}


		private void OnNetComputerComboBoxSelectedIndexChanged( object pSender, EventArgs pArgs )
		{
		}


		private void OnNetComputerComboBoxTextChanged( object pSender, EventArgs pArgs )
		{
			if( SuppressTextChanged )
				return;

			ChangeHost();
		}

		#endregion

		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// components owns the timer, so disposing it also disposes timerGetServiceStatus.
			if( disposing && ( components != null ) )
				components.Dispose();

			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( UserControlServiceStatus ) );
			this.netComputerComboBox1 = new Cysaren.DataModel.UserControls.ServerComputerComboBox();
			this.textBoxStatus = new System.Windows.Forms.TextBox();
			this.buttonToClipboard = new System.Windows.Forms.Button();
			this.buttonStartService = new System.Windows.Forms.Button();
			this.buttonAddExtension = new System.Windows.Forms.Button();
			this.buttonStopService = new System.Windows.Forms.Button();
			this.timerGetServiceStatus = new System.Windows.Forms.Timer(this.components);
			this.panelControls = new System.Windows.Forms.Panel();
			this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.labelComputerBox = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.netComputerComboBox1)).BeginInit();
			this.panelControls.SuspendLayout();
			this.tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// netComputerComboBox1
			// 
			resources.ApplyResources(this.netComputerComboBox1, "netComputerComboBox1");
			this.netComputerComboBox1.DropDownWidthAutoAdjust = false;
			this.netComputerComboBox1.FormattingEnabled = true;
			this.netComputerComboBox1.LowerCase = true;
			this.netComputerComboBox1.Name = "netComputerComboBox1";
			this.netComputerComboBox1.TextChanged += new System.EventHandler(this.OnNetComputerComboBoxTextChanged);
			this.netComputerComboBox1.SelectedIndexChanged += new System.EventHandler(this.OnNetComputerComboBoxSelectedIndexChanged);
			// 
			// textBoxStatus
			// 
			this.textBoxStatus.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.textBoxStatus, "textBoxStatus");
			this.textBoxStatus.Name = "textBoxStatus";
			this.textBoxStatus.ReadOnly = true;
			// 
			// buttonToClipboard
			// 
			this.buttonToClipboard.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.copy;
			resources.ApplyResources(this.buttonToClipboard, "buttonToClipboard");
			this.buttonToClipboard.Name = "buttonToClipboard";
			this.buttonToClipboard.UseVisualStyleBackColor = true;
			this.buttonToClipboard.Click += new System.EventHandler(this.OnButtonCopyToClipboardClick);
			// 
			// buttonStartService
			// 
			this.buttonStartService.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.Start;
			resources.ApplyResources(this.buttonStartService, "buttonStartService");
			this.buttonStartService.Name = "buttonStartService";
			this.buttonStartService.UseVisualStyleBackColor = true;
			this.buttonStartService.Click += new System.EventHandler(this.OnButtonStartServiceClick);
			// 
			// buttonAddExtension
			// 
			this.buttonAddExtension.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.add;
			resources.ApplyResources(this.buttonAddExtension, "buttonAddExtension");
			this.buttonAddExtension.Name = "buttonAddExtension";
			this.buttonAddExtension.UseVisualStyleBackColor = true;
			this.buttonAddExtension.Click += new System.EventHandler(this.OnButtonAddExtensionClick);
			// 
			// buttonStopService
			// 
			this.buttonStopService.Image = global::Cysaren.ServerSentinel.GUI.Properties.Resources.Stop;
			resources.ApplyResources(this.buttonStopService, "buttonStopService");
			this.buttonStopService.Name = "buttonStopService";
			this.buttonStopService.UseVisualStyleBackColor = true;
			this.buttonStopService.Click += new System.EventHandler(this.OnButtonStopServiceClick);
			// 
			// timerGetServiceStatus
			// 
			this.timerGetServiceStatus.Enabled = true;
			this.timerGetServiceStatus.Interval = 5000;
			this.timerGetServiceStatus.Tick += new System.EventHandler(this.OnTimerGetServiceStatusTick);
			// 
			// panelControls
			// 
			resources.ApplyResources(this.panelControls, "panelControls");
			this.panelControls.Controls.Add(this.buttonStartService);
			this.panelControls.Controls.Add(this.buttonStopService);
			this.panelControls.Controls.Add(this.buttonToClipboard);
			this.panelControls.Controls.Add(this.buttonAddExtension);
			this.panelControls.Name = "panelControls";
			// 
			// tableLayoutPanel
			// 
			resources.ApplyResources(this.tableLayoutPanel, "tableLayoutPanel");
			this.tableLayoutPanel.Controls.Add(this.textBoxStatus, 0, 2);
			this.tableLayoutPanel.Controls.Add(this.labelComputerBox, 0, 0);
			this.tableLayoutPanel.Controls.Add(this.netComputerComboBox1, 0, 1);
			this.tableLayoutPanel.Controls.Add(this.panelControls, 0, 3);
			this.tableLayoutPanel.Name = "tableLayoutPanel";
			// 
			// labelComputerBox
			// 
			resources.ApplyResources(this.labelComputerBox, "labelComputerBox");
			this.labelComputerBox.Name = "labelComputerBox";
			// 
			// UserControlServiceStatus
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel);
			this.Name = "UserControlServiceStatus";
			this.VisibleChanged += new System.EventHandler(this.OnUserControlServiceStatusVisibleChanged);
			((System.ComponentModel.ISupportInitialize)(this.netComputerComboBox1)).EndInit();
			this.panelControls.ResumeLayout(false);
			this.tableLayoutPanel.ResumeLayout(false);
			this.tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Container created in InitializeComponent for non-visual parts such as the timer; Dispose
		/// releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ServerComputerComboBox netComputerComboBox1;
		private Button buttonToClipboard;
		private Button buttonStartService;
		private Button buttonAddExtension;
		private Button buttonStopService;
		/// <summary>
		/// Enabled with a 5000 ms interval in InitializeComponent; VisibleChanged, ChangeHost and
		/// the error path in UpdateServiceInfo switch it on and off.
		/// </summary>
		private System.Windows.Forms.Timer timerGetServiceStatus;
		private TextBox textBoxStatus;
		private Panel panelControls;
		private TableLayoutPanel tableLayoutPanel;
		private Label labelComputerBox;
	}
}
