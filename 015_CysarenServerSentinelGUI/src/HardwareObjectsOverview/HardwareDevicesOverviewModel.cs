/*
 * Keeps a list of hardware device view models in step with the device repository, and tags each
 * device with the sensors and actions that reference it. The constructor subscribes to the change
 * events of the device, sensor and action repositories before it initializes the device
 * repository, so any change events raised during initialization reach the handlers. Each handler
 * switches to the UI dispatcher and updates both Items and a dictionary keyed by Guid. The two
 * must stay in sync, because changes to referencing objects look up devices by Guid. Deletion asks
 * for confirmation, skips devices that are still referenced, and deletes the rest one after
 * another on a worker thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.GUI.NotificationService;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.GUI;
using static Cysaren.DataModel.Service.WatchConfig;
using DevExpress.Mvvm;
using Cysaren.ServerSentinel.Actions;
using Action=Cysaren.ServerSentinel.Actions.Action;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Binding = System.Windows.Data.Binding;

namespace Cysaren.ServerSentinel.GUI.HardwareObjectsOverview
{
    public class HardwareDevicesOverviewModel : BaseDataViewModel<HardwareDeviceViewModel>, IPageViewModel
    {
        #region Events & Properties

        private static readonly ILog logger = LogManager.GetLogger(typeof(HardwareDevicesOverviewModel));

        public bool IsActive
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Asks the instance factory for the types available for DeviceBase. This runs again on
        /// every get, because nothing is cached here.
        /// </summary>
        public static IEnumerable<Type> DeviceTypes
        {
            get { return WatchConfig.InstanceFactory.GetAvailableTypesForBaseType(typeof(DeviceBase)); }
        }

        public string Name
        {
            get { return HardwareDevicesResources.HardwareObjectsViewModel_Name_Hardware; }
        }

        /// <summary>
        /// Reads and writes straight through to the persisted GUI settings. The setter does nothing
        /// if the value is unchanged; otherwise it saves at once and then raises the change
        /// notification.
        /// </summary>
        public bool IsDetailViewVisible
        {
            get { return GuiSettings.Default.IsDeviceDetailViewVisible; }
            set
            {
                if (Equals(GuiSettings.Default.IsDeviceDetailViewVisible, value)) return;
                GuiSettings.Default.IsDeviceDetailViewVisible = value;
                GuiSettings.Default.Save();
                OnPropertyChanged("IsDetailViewVisible");
            }
        }

        #endregion Events & Properties

        private readonly IHardwareDeviceRepository hardwareDeviceRepository;
        /// <summary>
        /// Mirrors Items by device Guid. The referencing-object handlers look devices up here with
        /// the indexer, so a Guid that is missing throws KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<Guid, HardwareDeviceViewModel> deviceViewModelsByGuid = new Dictionary<Guid, HardwareDeviceViewModel>();

        public HardwareDevicesOverviewModel(IHardwareDeviceRepository pHadrwareDeviceRepository)
        {
            hardwareDeviceRepository = pHadrwareDeviceRepository;

            hardwareDeviceRepository.Changed += OnHardwareDeviceRepositoryChanged;
            WatchConfig.Instance.SensorRepository.Changed += OnSensorRepositoryChanged;
            WatchConfig.Instance.ActionRepository.Changed += OnActionRepositoryChanged;
            hardwareDeviceRepository.Initialize();
        }

        #region Functions

        /// <summary>
        /// Shared by the sensor and action change handlers. Dispatcher.Invoke blocks the calling
        /// thread until the UI thread has applied every item. An action value other than Add,
        /// Delete or Update throws InvalidOperationException.
        /// </summary>
        private void OnReferencingObjectsChanged(RepositoryChangedAction pRepositoryChangedAction, IEnumerable<IDescriptive> pChangedDescriptives)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (var changedItem in pChangedDescriptives)
                {
                    switch (pRepositoryChangedAction)
                    {
                        case RepositoryChangedAction.Add:
                            AddReferencingObject(changedItem);
                            break;

                        case RepositoryChangedAction.Delete:
                            // Only the device the deleted item currently names is searched. Items
                            // without IHasDevice<IDevice>, or with a null Device, change nothing.
                            var hasDevice = changedItem as IHasDevice<IDevice>;
                            if (hasDevice != null && hasDevice.Device != null)
                            {
                                deviceViewModelsByGuid[hasDevice.Device.Guid].ReferencingObjects.Remove(
                                    referencingObject => referencingObject.Object.Equals(changedItem));
                            }
                            break;

                        case RepositoryChangedAction.Update:
                            // An updated item may have moved to another device, so it is first
                            // removed from every device's list and then re-added under its current
                            // device. For example, a sensor moved from device A to device B
                            // disappears from A's list and appears once in B's.
                            deviceViewModelsByGuid.Values.ForEach(deviceViewModel =>
                                deviceViewModel.ReferencingObjects.RemoveAll(
                                    referencingObject => referencingObject.Object.Equals(changedItem)));
                            AddReferencingObject(changedItem);
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                }
            });
        }

        /// <summary>
        /// Adds the object only when it implements IHasDevice&lt;IDevice&gt; and has a non-null
        /// Device. That device's Guid must already be in the dictionary, or the indexer throws.
        /// </summary>
        private void AddReferencingObject(IDescriptive pReferencingObject)
        {
            if (pReferencingObject is IHasDevice<IDevice> && (((IHasDevice<IDevice>)pReferencingObject).Device != null))
            {
                deviceViewModelsByGuid[((IHasDevice<IDevice>)pReferencingObject).Device.Guid].ReferencingObjects.Add(
                    new ReferencingObjectViewModel(pReferencingObject));
            }
        }

        /// <summary>
        /// Seeds the new view model with every action and sensor that references the device. Union
        /// combines the two sets and drops duplicates by equality.
        /// </summary>
        private static HardwareDeviceViewModel CreateDeviceViewModel(IDevice pDevice)
        {
            var workflows = WatchConfig.Instance.ActionRepository.GetReferencingObjects(pDevice);
            var sensors = WatchConfig.Instance.SensorRepository.GetReferencingObjects(pDevice);
            return new HardwareDeviceViewModel(pDevice, workflows.Union<IDescriptive>(sensors));
        }


        private void OnHardwareDeviceRepositoryChanged(object pSender, HardwareDeviceRepositoryChangedEventArgs pHardwareDeviceRepositoryChangedEvent)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // All items in one event share the same Action.
                foreach (var hardwareDevice in pHardwareDeviceRepositoryChangedEvent.Items)
                {
                    var changedAction = pHardwareDeviceRepositoryChangedEvent.Action;
                    switch (changedAction)
                    {
                        case RepositoryChangedAction.Delete:
                            // Removes the device from both collections. A Guid that is absent from
                            // the dictionary is ignored by Remove.
                            Items.Remove(deviceViewModel => deviceViewModel.Device.Guid == hardwareDevice.Guid);
                            deviceViewModelsByGuid.Remove(hardwareDevice.Guid);
                            continue;

                        case RepositoryChangedAction.Add:
                            var addedDeviceViewModel = CreateDeviceViewModel(hardwareDevice);
                            Items.Add(addedDeviceViewModel);
                            // Dictionary.Add throws ArgumentException if the same Guid is added
                            // twice.
                            deviceViewModelsByGuid.Add(hardwareDevice.Guid, addedDeviceViewModel);
                            continue;

                        case RepositoryChangedAction.Update:
                            // A fresh view model is built, and its referencing list is rebuilt
                            // from the repositories rather than copied from the old one. Writing
                            // it back at the found index keeps the device's position in the list.
                            var updatedDeviceViewModel = CreateDeviceViewModel(hardwareDevice);
                            var index = Items.FindIndex(vm => vm.Device.Guid == hardwareDevice.Guid);
                            Items[index] = updatedDeviceViewModel;
                            deviceViewModelsByGuid[hardwareDevice.Guid] = updatedDeviceViewModel;
                            break;
                    }
                }
            });
        }

        #endregion Functions


        #region EventHandler

        private void OnSensorRepositoryChanged(object pSender, SensorRepositoryChangedEventArgs pSensorRepositoryChangedEventArgs)
        {
            OnReferencingObjectsChanged(pSensorRepositoryChangedEventArgs.Action, pSensorRepositoryChangedEventArgs.Items);
        }

        private void OnActionRepositoryChanged(object pSender, ActionRepositoryChangedEventArgs pActionRepositoryChangedEventArgs)
        {
            OnReferencingObjectsChanged(pActionRepositoryChangedEventArgs.Action, pActionRepositoryChangedEventArgs.Items);
        }

        #endregion EventHandler

        #region OverwriteDataViewModel

        /// <summary>
        /// Deletion is enabled only for a selection that is non-null and non-empty.
        /// </summary>
        protected override bool CanDelete(IEnumerable<HardwareDeviceViewModel> pHardwareDeviceViewModels)
        {
            return (pHardwareDeviceViewModels != null) && pHardwareDeviceViewModels.Any();
        }

        protected override async void Delete(IEnumerable<HardwareDeviceViewModel> pHardwareDeviceViewModels)
        {
            // Takes the selection once as a list, so the count, the name and the loop below all
            // work on the same items.
            var deviceViewModels = pHardwareDeviceViewModels.ToList();

            // A single device is named in the message; otherwise only the count is shown. For
            // example, three selected devices give the plural message formatted with 3.
            var message = deviceViewModels.Count == 1
                ? HardwareDevicesResources.Notification_Delete_MessageDevice.FormatString(
                    deviceViewModels.First().Name)
                : HardwareDevicesResources.Notification_Delete_MessageDevices.FormatString(
                    deviceViewModels.Count);

            var result = new ConfirmationEventArgs(HardwareDevicesResources.Notification_Delete_Caption, message,
                NotificationType.Warning);
            RaiseNotification(result);

            // Result is read as soon as RaiseNotification returns. A null result (no answer) or
            // false cancels the whole deletion.
            if (!result.Result.HasValue || !result.Result.Value) return;

            foreach (var deviceViewModel in deviceViewModels)
            {
                // Referencing objects are queried fresh from the repositories here, not taken from
                // the view model's ReferencingObjects list.
                var sensors = WatchConfig.Instance.SensorRepository.GetReferencingObjects(deviceViewModel.Device).Cast<IDescriptive>().ToList();
                var workflows = WatchConfig.Instance.ActionRepository.GetReferencingObjects(deviceViewModel.Device).Cast<IDescriptive>().ToList();
                var objects = sensors.Concat(workflows).ToList();

                if (!objects.IsEmpty())
                {
                    // Builds one bulleted line per referencing object and joins the lines with
                    // Environment.NewLine.
                    var objectsNames = objects.Select(detail => @" ● " + detail.Name).ToString(Environment.NewLine);

                    var notificationAttributes = new NotificationEventArgs(HardwareDevicesResources.Notification_InUse_Caption,
                        HardwareDevicesResources.Notification_InUse_Message.FormatString(deviceViewModel.Device,
                            objectsNames), NotificationType.Error);

                    RaiseNotification(notificationAttributes);
                    // A device in use only gets an error notification and is skipped. The
                    // remaining devices in the selection are still processed.
                    continue;
                }

                try
                {
                    // Each repository delete runs on the thread pool and is awaited before the
                    // next one starts. Items is not changed here; the list changes only through
                    // the device repository's Changed event.
                    await Task.Run(() => hardwareDeviceRepository.Delete(deviceViewModel.Device));
                }
                catch (OperationCanceledException)
                {
                    // A cancellation is logged at info level and the loop moves on to the next
                    // device. Other exceptions leave this async void method without being caught.
                    logger.InfoFormat("Deletion of device '{0}' canceled.", deviceViewModel.Name);
                }
            }
        }
        #endregion OverwriteDataViewModel
    }
}
