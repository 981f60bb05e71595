/*
 * Shows and controls one Windows service from a tool strip drop-down button, using the controller
 * held in the application settings. The 500 ms timer set up in InitializeComponent refreshes the
 * service status, picks the running or stopped image and enables only the start, stop or restart
 * items that make sense. Start and stop run on the UI thread, while restart runs on a background
 * worker whose progress and completion events swap the image. Handlers are attached only outside
 * design mode, after InitializeComponent has created the items and the worker.
 */
using System;
using System.Windows.Forms;
using Cysaren.DataModel.Service;
using System.ServiceProcess;
using System.ComponentModel.Design;
using System.ComponentModel;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.GUI
{
    public sealed partial class ToolStripSentinelServiceController : ToolStripDropDownButton
    {
        /// <summary>
        /// A little hack for checking whether a component is being used in
        /// Design mode or not
        /// </summary>
        private bool IsInDesignMode
        {
            get
            {
                // Any one of the three signals counts as design time; the license manager check
                // also works inside the constructors, before a site is assigned.
                return ((DesignMode) || (GetService(typeof (IDesignerHost)) != null) || (LicenseManager.UsageMode == LicenseUsageMode.Designtime));
            }
        }

        /// <summary>
        /// Service controller comnponent
        /// </summary>
        private static ServiceController Service
        {
            // Static, so every instance of the button drives the same controller from the
            // settings.
            get { return ApplicationSettings.ServiceController; }
        }

        #region Constructors
        public ToolStripSentinelServiceController() 
        {
            // InitializeComponent must run first because Initialize attaches handlers to the items
            // and worker it creates.
            InitializeComponent();

            if (IsInDesignMode) return;
            Initialize();
        }

        public ToolStripSentinelServiceController(IContainer pContainer) 
        {
            // Registering with the container lets the container dispose this button along with its
            // other components.
            pContainer.Add(this);
            InitializeComponent();

            if (IsInDesignMode) return;
            Initialize();
        }
        #endregion Constructors
        
        /// <summary>
        /// Initialize event handlers
        /// </summary>
        private void Initialize() 
        {
            startToolStripMenuItem.Click += (sender, eventArgs) =>
            {
                Service.Start();
                // Polls on the UI thread until the service leaves StartPending; it may end up
                // Running or fall back to Stopped.
                Service.Refresh();
                while (Service.Status == ServiceControllerStatus.StartPending)
                {
                    System.Threading.Thread.Sleep(500);
                    Service.Refresh();
                }
                // Running gives the running image; any other final status gives the stopped image.
                Image = Service.Status == ServiceControllerStatus.Running
                    ? Properties.Resources.ServiceRunning
                    : Properties.Resources.ServiceStopped;
            };

            stopToolStripMenuItem.Click += (sender, eventArgs) =>
            {
                Service.Stop();
                // Waits with no timeout, so the UI stays frozen until the service reports Stopped.
                Service.WaitForStatus(ServiceControllerStatus.Stopped);
                Image = Properties.Resources.ServiceStopped;
            };

            restartToolStripMenuItem.Click += (sender, eventArgs) =>
            {
                // Skipping while busy keeps a second click from starting the worker again, which
                // would throw.
                if (!backgroundWorker.IsBusy)
                    backgroundWorker.RunWorkerAsync();
            };

            backgroundWorker.DoWork += (sender, eventArgs) =>
            {
                // Runs on a worker thread, so it never touches Image directly and reports progress
                // instead.
                Service.Stop();
                Service.WaitForStatus(ServiceControllerStatus.Stopped);
                // The value 50 is not read; the report only makes ProgressChanged run on the UI
                // thread and show the stopped image.
                backgroundWorker.ReportProgress(50);

                System.Threading.Thread.Sleep(500);

                Service.Start();
                // Waits at most 30 seconds, as the service view model does for its restart, so a
                // service that never reaches Running ends the worker with a timeout.
                Service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                
            };

            backgroundWorker.ProgressChanged += (sender, eventArgs) =>
            {
                Image = Cysaren.ServerSentinel.GUI.Properties.Resources.ServiceStopped;
            };

            // Shows the running image without checking eventArgs.Error; the next timer tick
            // replaces it with the image for the actual status.
            backgroundWorker.RunWorkerCompleted += (sender, eventArgs) =>
            {
                Image = Cysaren.ServerSentinel.GUI.Properties.Resources.ServiceRunning;
            };
        }


        private void OnTimerTick(object pSender, EventArgs pEventArgs)
        {
            // The timer is enabled in InitializeComponent, so it ticks in the designer too and
            // needs this guard.
            if (IsInDesignMode) return;
            
            // Refresh reloads the status, which the controller otherwise keeps cached.
            Service.Refresh();

            try
            {
                // Only Running and Stopped change the display; pending or paused states keep the
                // previous image and items until a later tick.
                switch (Service.Status)
                {
                    case ServiceControllerStatus.Running:
                        Image = Properties.Resources.ServiceRunning;
                        startToolStripMenuItem.Enabled = false;
                        stopToolStripMenuItem.Enabled = true;
                        restartToolStripMenuItem.Enabled = true;
                        break;
                    case ServiceControllerStatus.Stopped:
                        Image = Properties.Resources.ServiceStopped;
                        startToolStripMenuItem.Enabled = true;
                        stopToolStripMenuItem.Enabled = false;
                        restartToolStripMenuItem.Enabled = false;
                        break;
                }
            }
            catch (InvalidOperationException)
            {
                // Disabling the button and the timer stops all polling for this instance once the
                // service cannot be queried.
                Image = Properties.Resources.ServiceStopped;
                Enabled = false;
                timer.Enabled = false;
            }
            catch (Win32Exception)
            {
                Image = Properties.Resources.ServiceStopped;
                Enabled = false;
                timer.Enabled = false;
            }

        }
    }
}
