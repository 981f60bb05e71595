using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Input;
using Cysaren.UI.Commands;
using Jam.Observables;
using Jam.ServiceProcess;

namespace Cysaren.UI.ServiceProcess
{
    /// <summary>
    /// View model of the product's Windows service: polls the service's status every few seconds,
    /// shows it as text ("Service status: Running") and offers start, stop and restart.
    /// </summary>
    public class ServiceControllerViewModel : ObservableObject, IDisposable
    {
        #region Fields

        private static readonly TimeSpan cPollInterval = TimeSpan.FromSeconds(3);
        private static readonly TimeSpan cOperationTimeout = TimeSpan.FromSeconds(30);

        private readonly ServiceController mServiceController;
        private readonly Timer mPollTimer;
        private ICommand mStartCommand;
        private ICommand mStopCommand;
        private ICommand mRestartCommand;
        private bool mDisposed;

        #endregion

        #region Construction

        /// <summary>
        /// Starts polling the status of <paramref name="pServiceController"/>'s service.
        /// </summary>
        public ServiceControllerViewModel(ServiceController pServiceController)
        {
            mServiceController = pServiceController ?? throw new ArgumentNullException(nameof(pServiceController));
            Refresh();
            mPollTimer = new Timer(o => Refresh(), null, cPollInterval, cPollInterval);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Whether the service is installed on the machine.
        /// </summary>
        public bool IsInstalled
        {
            get { return GetValue<bool>(); }
            private set { SetValue(value); }
        }

        /// <summary>
        /// The status of the service; null when it is not installed.
        /// </summary>
        public ServiceControllerStatus? Status
        {
            get { return GetValue<ServiceControllerStatus?>(); }
            private set { SetValue(value); }
        }

        /// <summary>
        /// The status as text for the status bar.
        /// </summary>
        public string StatusText
        {
            get { return GetValue<string>(); }
            private set { SetValue(value); }
        }

        public ICommand StartCommand
            => mStartCommand ?? (mStartCommand = new DelegateCommand(() => RunOperation(() => mServiceController.Start(cOperationTimeout)),
                                                                    () => Status == ServiceControllerStatus.Stopped));

        public ICommand StopCommand
            => mStopCommand ?? (mStopCommand = new DelegateCommand(() => RunOperation(() => mServiceController.Stop(cOperationTimeout)),
                                                                  () => Status == ServiceControllerStatus.Running));

        public ICommand RestartCommand
            => mRestartCommand ?? (mRestartCommand = new DelegateCommand(() => RunOperation(() =>
                                                                         {
                                                                             mServiceController.Stop(cOperationTimeout);
                                                                             mServiceController.Start(cOperationTimeout);
                                                                         }),
                                                                         () => Status == ServiceControllerStatus.Running));

        #endregion

        #region Methods

        /// <summary>
        /// Reads the service's status again and updates the properties.
        /// </summary>
        public void Refresh()
        {
            if (mDisposed)
                return;

            bool installed;
            ServiceControllerStatus? status = null;
            try
            {
                lock (mServiceController)
                {
                    installed = mServiceController.IsInstalled();
                    if (installed)
                        status = mServiceController.GetStatus();
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is Win32Exception)
            {
                // No service control manager, or the service went away while it was read.
                installed = false;
            }

            IsInstalled = installed;
            Status = status;
            StatusText = ServiceControllerViewModelResources.StatusText_Prefix + GetStatusText(status);
        }

        private static string GetStatusText(ServiceControllerStatus? pStatus)
        {
            switch (pStatus)
            {
                case ServiceControllerStatus.ContinuePending: return ServiceControllerViewModelResources.StatusText_ContinuePending;
                case ServiceControllerStatus.Paused: return ServiceControllerViewModelResources.StatusText_Paused;
                case ServiceControllerStatus.PausePending: return ServiceControllerViewModelResources.StatusText_PausePending;
                case ServiceControllerStatus.Running: return ServiceControllerViewModelResources.StatusText_Running;
                case ServiceControllerStatus.StartPending: return ServiceControllerViewModelResources.StatusText_StartPending;
                case ServiceControllerStatus.Stopped: return ServiceControllerViewModelResources.StatusText_Stopped;
                case ServiceControllerStatus.StopPending: return ServiceControllerViewModelResources.StatusText_StopPending;
                default: return ServiceControllerViewModelResources.StatusText_NotInstalled;
            }
        }

        /// <summary>
        /// Runs a start or stop on a worker thread, so the window stays responsive, and reads the
        /// status afterwards.
        /// </summary>
        private void RunOperation(Action pOperation)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    lock (mServiceController)
                        pOperation();
                }
                catch (Exception ex) when (ex is InvalidOperationException || ex is Win32Exception || ex is System.ServiceProcess.TimeoutException)
                {
                    // The status read below shows what state the service is in.
                }
                Refresh();
            });
        }

        public void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            mPollTimer.Dispose();
        }

        #endregion
    }
}
