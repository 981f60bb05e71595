/*
 * Backs the sensors list view by showing the child rows of one selected group and keeping the
 * inherited Items collection in step with that group's Children in both directions. It provides
 * commands to check a sensor now, open a Remote Desktop session to a sensor's target, move up to
 * the parent group and open a row. "Check now" either runs the sensor in this process or asks a
 * WCF service to run it, depending on a feature toggle. In both cases it shows a progress
 * notification and then opens the resulting sensor data in a viewer window. View preferences are
 * read from and saved straight to the settings objects on every change.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Jam.Diagnostics.Logging;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Jam.FeatureToggling;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.GUI.HelperForms;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Wcf;
using Cysaren.UI.Commands;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
    /// <summary>
    /// The two repositories are passed through to the base class, and Items comes from that base.
    /// </summary>
    public class SensorsViewModel : BaseViewModel
    {
        //===========================================================================
        private static readonly ILog Log = LogManager.GetLogger<SensorsViewModel>();
        //===========================================================================
        private bool isDataUpdating;
        private bool isFocused;
        /// <summary>
        /// Set while a check-now call is in progress and read by CanCheckNow, so a second check
        /// cannot start on any row while one is running.
        /// </summary>
        private bool isCheckNowRunning;
        /// <summary>
        /// The group whose Children are mirrored into Items; it is changed through the
        /// GroupViewModel property so that the event handlers are rewired.
        /// </summary>
        private GroupViewModel groupViewModel;
        private readonly ICommand goUpCommand;
        private readonly IAsyncCommand checkNowCommand;
        /// <summary>
        /// Copy and paste commands have no default and are only ever assigned from outside through
        /// their public setters.
        /// </summary>
        private ICommand copyCommand;
        private readonly ICommand createRemoteDesktopConnectionCommand;
        /// <summary>
        /// Created empty here; nothing in this class adds to it.
        /// </summary>
        private readonly ObservableCollection<CombinedSensorStateStatus> filterStatuses;
        private readonly ICommand openCommand;
        private ICommand pasteCommand;
        //===========================================================================
        public ICommand GoUpCommand => goUpCommand;
        public IAsyncCommand CheckNowCommand => checkNowCommand;
        public ICommand CopyCommand { get => copyCommand; set => copyCommand = value; }
        public ICommand CreateRemoteDesktopConnectionCommand => createRemoteDesktopConnectionCommand;
        public ObservableCollection<CombinedSensorStateStatus> FilterStatuses => filterStatuses;
        //===========================================================================
        public SensorsViewModel(Persistence.ISensorRepository pSensorRepository, Persistence.IGroupRepository pGroupRepository)
            : base(pSensorRepository, pGroupRepository)
        {
            goUpCommand = new DelegateCommand(ExecuteUpLevel);
            // The command's parameter is the row the user acted on, and CanCheckNow decides
            // whether the command is enabled for it.
            checkNowCommand = new AsyncDelegateCommand<RowViewModelBase>(ExecuteCheckNowAsync, CanCheckNow);
            createRemoteDesktopConnectionCommand = new DelegateCommand<RowViewModelBase>(ExecuteCreateRemoteConnection, CanCreateRemoteConnection);
            openCommand = new DelegateCommand<RowViewModelBase>(ExecuteOpen);
            filterStatuses = new ObservableCollection<CombinedSensorStateStatus>();
        }
        //===========================================================================
        public GroupViewModel GroupViewModel
        {
            get { return groupViewModel; }
            set
            {
                // Setting the same group again returns early, so Items is not cleared and refilled
                // and no handlers are attached twice.
                if (Equals(groupViewModel, value))
                    return;
                // The old group's handlers are detached first so its later changes no longer reach
                // Items, and Items changes no longer reach it.
                if (groupViewModel != null)
                {
                    groupViewModel.Children.CollectionChanged -= children_CollectionChanged;
                    Items.CollectionChanged -= items_CollectionChanged;
                }
                groupViewModel = value;
                OnPropertyChanged(() => GroupViewModel);
                // The items handler is detached at this point (or was never attached on the first
                // set), so clearing Items does not remove rows from the previous group's Children.
                Items.Clear();
                if (groupViewModel != null)
                {
                    // Rows are copied before the handlers are attached, so the copy is not echoed
                    // back into the group's Children as duplicate additions.
                    Items.AddRange(groupViewModel.Children);
                    groupViewModel.Children.CollectionChanged += children_CollectionChanged;
                    Items.CollectionChanged += items_CollectionChanged;
                }
            }
        }
        //===========================================================================
        public bool IsDataUpdating
        {
            get { return isDataUpdating; }
            set { if (Equals(isDataUpdating, value)) return; isDataUpdating = value; OnPropertyChanged(() => IsDataUpdating); }
        }
        public bool IsFocused
        {
            get { return isFocused; }
            set { if (Equals(isFocused, value)) return; isFocused = value; OnPropertyChanged(() => IsFocused); }
        }
        //===========================================================================
        public ICommand OpenCommand => openCommand;
        public ICommand PasteCommand { get => pasteCommand; set => pasteCommand = value; }
        //===========================================================================
        public bool ShowRelativeDateTimeDescriptions
        {
            // The value lives only in the settings object; each real change is saved at once and
            // then announced to bindings.
            get { return Settings.Gui.View.SensorsView_ShowRelativeDateTimeDescriptions; }
            set
            {
                if (Equals(Settings.Gui.View.SensorsView_ShowRelativeDateTimeDescriptions, value)) return;
                Settings.Gui.View.SensorsView_ShowRelativeDateTimeDescriptions = value;
                Settings.Gui.View.Save();
                OnPropertyChanged(() => ShowRelativeDateTimeDescriptions);
            }
        }
        //===========================================================================
        public bool UseAbbreviationsInRelativeDescriptions
        {
            get { return Settings.Gui.View.SensorsView_UseAbbreviationsInDescriptions; }
            set
            {
                if (Equals(Settings.Gui.View.SensorsView_UseAbbreviationsInDescriptions, value)) return;
                Settings.Gui.View.SensorsView_UseAbbreviationsInDescriptions = value;
                Settings.Gui.View.Save();
                OnPropertyChanged(() => UseAbbreviationsInRelativeDescriptions);
            }
        }
        //===========================================================================
        public ViewType ViewType
        {
            // Stored in the default GuiSettings and saved on change; ExecuteOpen reads it to
            // decide whether opening a group navigates into it.
            get { return GuiSettings.Default.SensorViewType; }
            set
            {
                if (Equals(GuiSettings.Default.SensorViewType, value)) return;
                GuiSettings.Default.SensorViewType = value;
                GuiSettings.Default.Save();
                OnPropertyChanged(() => ViewType);
            }
        }
        //===========================================================================
        bool CanCheckNow(RowViewModelBase itemViewModel)
        {
            // Disabled while any check runs, for rows that are not sensors (for example groups),
            // and for event-based sensors.
            if (isCheckNowRunning)
                return false;
            var sensorViewModel = itemViewModel as SensorViewModel;
            if (sensorViewModel == null)
                return false;
            return !(sensorViewModel.Sensor is IEventbasedSensor);
        }
        //===========================================================================
        private async Task ExecuteCheckNowAsync(RowViewModelBase itemViewModel)
        {
            // The direct cast relies on CanCheckNow having admitted only SensorViewModel rows.
            var sensorViewModel = (SensorViewModel)itemViewModel;
            var sensor = sensorViewModel.Sensor;
            // With the toggle on, the check runs through the WCF service; otherwise the sensor
            // executes in this process.
            if (FeatureToggle.IsEnabled(SentinelFeature.MonitoringServerUpTime))
                await ExecuteRemoteCheckNowAsync(itemViewModel.Name, sensor);
            else
                await ExecuteLocalCheckNowAsync(itemViewModel.Name, sensor);
        }
        //===========================================================================
        private async Task ExecuteLocalCheckNowAsync(string label, Sensor sensor)
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                // The progress notice's cancel callback only cancels the token source; it does not
                // stop a sensor that is already executing.
                var arg = new ProgressEventArgs(SensorsViewResources.Notification_CheckNow_ProgressHeader.FormatString(label),
                    500, () => cancellationTokenSource.Cancel());
                RaiseNotification(arg);
                try
                {
                    isCheckNowRunning = true;
                    // The token passed to Task.Run only prevents the work from starting.
                    // Sensor.Execute does not see it, so cancellation is checked after it returns.
                    await Task.Run(() => sensor.Execute(true), cancellationTokenSource.Token);
                    // A cancelled check is neither persisted nor shown; the return still runs the
                    // finally block.
                    if (cancellationTokenSource.Token.IsCancellationRequested)
                        return;
                    Sensor.PersistCheckResult(sensor.SensorData, false);
                }
                catch (Exception exception)
                {
                    // Any failure becomes an error notification with the exception message, and
                    // the return skips the viewer.
                    var notification = new NotificationEventArgs(SensorsViewResources.Notification_CheckNow_Error,
                        exception.Message, NotificationType.Error);
                    RaiseNotification(notification);
                    return;
                }
                finally
                {
                    // Runs on success, cancel and error alike, so the running flag is reset and
                    // the progress notice is completed every time.
                    isCheckNowRunning = false;
                    arg.Complete();
                }
                // Reached only after a successful, uncancelled check; the viewer is owned by the
                // application's main window.
                new SensorDataViewer { SensorData = sensor.SensorData }.Show(new Wpf32Window(Application.Current.MainWindow));
            }
        }
        //===========================================================================
        private async Task ExecuteRemoteCheckNowAsync(string label, Sensor sensor)
        {
            SensorData sensorData = null;
            // Disposed in the outer finally, so it is released even if creating the proxy throws.
            var cancellationTokenSource = new CancellationTokenSource();
            try
            {
                // The proxy is disposed when this block ends, after the viewer has been opened.
                using (var wcfClientProxy = WcfClientFactory.Create<IConfigTestService>())
                {
                    ProgressEventArgs arg = null;
                    try
                    {
                        isCheckNowRunning = true;
                        Action open = () => wcfClientProxy.Open();
                        // Opening the connection runs on a pool thread so the UI thread is not
                        // blocked.
                        await Task.Run(open, cancellationTokenSource.Token);
                        var configTestService = wcfClientProxy.GetTransparentProxy();
                        // Cancel is passed to the progress notice as a callback. It runs the
                        // service call off the UI thread and is fire-and-forget, so a failure
                        // there is only logged.
                        async void Cancel()
                        {
                            try
                            {
                                await Task.Run(() => configTestService.Cancel());
                            }
                            catch (Exception exception)
                            {
                                Log.Debug("RemoteCheckNow cancel failed", exception);
                            }
                        }
                        // Unlike the local path, the notice is raised only after the proxy is
                        // open, so an Open failure leaves arg null.
                        arg = new ProgressEventArgs(SensorsViewResources.Notification_CheckNow_ProgressHeader.FormatString(label), Cancel);
                        RaiseNotification(arg);
                        // The service identifies the sensor by its runtime type, Id and Guid and
                        // returns the resulting SensorData.
                        Func<SensorData> checkNow = () => configTestService.CheckNow(sensor.GetType(), sensor.Id, sensor.Guid);
                        sensorData = await Task.Run(checkNow, cancellationTokenSource.Token);
                        cancellationTokenSource.Token.ThrowIfCancellationRequested();
                        // If the result implements IGenerateSubClassInterface, the object from
                        // GenerateInterface replaces it before it is displayed.
                        if (sensorData is IGenerateSubClassInterface generateInterface)
                            sensorData = generateInterface.GenerateInterface();
                    }
                    catch (OperationCanceledException opre)
                    {
                        // Cancellation is only logged at debug level and produces no notification.
                        Log.Debug("RemoteCheckNow canceled", opre);
                    }
                    catch (WcfClientException wce)
                    {
                        // Client errors are reported with their message unless a cancel was
                        // requested.
                        if (!cancellationTokenSource.Token.IsCancellationRequested)
                            RaiseNotification(new NotificationEventArgs(SensorsViewResources.Notification_CheckNow_Error, wce.Message, NotificationType.Error));
                    }
                    catch (WcfClientExtendedException wcee)
                    {
                        // Extended errors show the Reason and the Solution on separate lines.
                        if (!cancellationTokenSource.Token.IsCancellationRequested)
                            RaiseNotification(new NotificationEventArgs(SensorsViewResources.Notification_CheckNow_Error,
                                $"{wcee.Reason}{Environment.NewLine}{wcee.Solution}", NotificationType.Error));
                    }
                    finally
                    {
                        // The flag is cleared only when no cancel was requested, and the notice is
                        // completed in every case; the null check covers failures that happen
                        // before the notice exists.
                        if (!cancellationTokenSource.Token.IsCancellationRequested)
                            isCheckNowRunning = false;
                        arg?.Complete();
                    }
                    // sensorData stays null after any caught exception, so the viewer opens only
                    // for a result that was actually received.
                    if (sensorData != null)
                        new SensorDataViewer { SensorData = sensorData }.Show(new Wpf32Window(Application.Current.MainWindow));
                }
            }
            finally
            {
                cancellationTokenSource.Dispose();
            }
        }
        //===========================================================================
        private static bool CanCreateRemoteConnection(RowViewModelBase itemViewModel)
        {
            // Remote Desktop is offered only for sensor rows whose target is not the local host.
            var sensorViewModel = itemViewModel as SensorViewModel;
            if (sensorViewModel == null)
                return false;
            return !Network.IsLocalHost(sensorViewModel.Sensor.Target);
        }
        //===========================================================================
        private static void ExecuteCreateRemoteConnection(RowViewModelBase itemViewModel)
        {
            var sensorViewModel = (SensorViewModel)itemViewModel;
            var target = sensorViewModel.Sensor.Target;
            // Builds mstsc arguments that connect to the target in full-screen mode, formatted
            // with the invariant culture.
            var arguments = String.Format(System.Globalization.CultureInfo.InvariantCulture, "/v:{0} /f", target);
            Process.Start("mstsc.exe", arguments);
        }
        //===========================================================================
        private void ExecuteUpLevel()
        {
            // At a root group (no Parent) the command does nothing.
            if (GroupViewModel.Parent != null)
                GroupViewModel = GroupViewModel.Parent;

        }
        /// <summary>
        /// Mirrors user changes in Items into the group's Children. The children handler is
        /// detached for the duration so that the change does not bounce back into Items. Only Add
        /// and Remove are copied; Replace, Move and Reset are ignored.
        /// </summary>
        void items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            groupViewModel.Children.CollectionChanged -= children_CollectionChanged;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    groupViewModel.Children.AddRange( e.NewItems.OfType<RowViewModelBase>());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    groupViewModel.Children.RemoveRange(e.OldItems.OfType<RowViewModelBase>());
                    break;

            }               
            groupViewModel.Children.CollectionChanged += children_CollectionChanged;
        }
        /// <summary>
        /// The reverse mirror, copying Add and Remove changes from the group's Children into Items
        /// while the items handler is detached to prevent a feedback loop.
        /// </summary>
        void children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Items.CollectionChanged -= items_CollectionChanged;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    Items.AddRange(e.NewItems.OfType<RowViewModelBase>());
                    break;
                case NotifyCollectionChangedAction.Remove:
                    Items.RemoveRange(e.OldItems.OfType<RowViewModelBase>());
                    break;

            }               
                Items.CollectionChanged += items_CollectionChanged;
        }
        //====================================================================
        void ExecuteOpen(RowViewModelBase rowViewModelBase)
        {
            GroupViewModel item;
            // A group row navigates into that group unless the view type is Tree. In Tree view a
            // group row falls to the else branch, where the SensorViewModel cast yields null and
            // nothing happens. A sensor row opens its editor.
            if ((item = rowViewModelBase as GroupViewModel) != null && ViewType != ViewType.Tree)
            {
                GroupViewModel = item;
            }
            else
            {
                var sensorViewModel = rowViewModelBase as SensorViewModel;
                if (sensorViewModel != null)
                    new OpenEditorCommand().Execute(sensorViewModel.Sensor);
            }
        }
        //===========================================================================
    }
}
