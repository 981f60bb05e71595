/*
 * A WPF control that lists the devices in the hardware device repository matching a chosen type
 * and keeps a selected device in step with that list. Setting DeviceType filters the list; when it
 * is an interface or abstract type, the concrete exported types assignable to it are also
 * collected into DeviceTypes so one can be picked for creation. Each repository change rebuilds
 * the list on the dispatcher thread and re-selects by Guid, preferring a device just created
 * through CreateCommand over the previous selection. The repository subscription made in the
 * constructor is removed when the control is unloaded.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.GUI.Commands;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls {
    public class DeviceSelector : Control {
        static DeviceSelector() {
            // Points the default style key at this type so the theme template keyed by
            // DeviceSelector is applied.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DeviceSelector),
                new FrameworkPropertyMetadata(typeof(DeviceSelector)));

            // Setting DeviceType runs DeviceTypePropertyChanged, which fills the type choices and
            // rebuilds the device list.
            DeviceTypeProperty = DependencyProperty.Register("DeviceType",
                typeof(Type),
                typeof(DeviceSelector),
                new PropertyMetadata(null,
                    DeviceTypePropertyChanged));

            DeviceListProperty = DependencyProperty.Register("DeviceList",
                typeof(IEnumerable<IDevice>),
                typeof(DeviceSelector),
                new PropertyMetadata(null));

            DeviceTypesProperty = DependencyProperty.Register("DeviceTypes",
                typeof(List<Tuple<Type, string>>),
                typeof(DeviceSelector),
                new PropertyMetadata(null));

            HasMultipleTypesProperty = DependencyProperty.Register("HasMultipleTypes",
                typeof(bool),
                typeof(DeviceSelector),
                new PropertyMetadata(false));

            // Two-way by default, so a bound source receives the selection that
            // UpdateConfiguration writes after each rebuild.
            SelectedDeviceProperty = DependencyProperty.Register("SelectedDevice",
                typeof(IDevice),
                typeof(DeviceSelector),
                new FrameworkPropertyMetadata(null,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        }

        /// <summary>
        /// The create command takes the device type to add; the list follows the hardware device
        /// repository until the control is unloaded.
        /// </summary>
        public DeviceSelector() {
            _createCommand = new UI.Commands.DelegateCommand<Type>(Add);
            // Edit is enabled only when SelectedDevice is not null.
            _editCommand = new UI.Commands.DelegateCommand(EditExecuted, CanExecuteEdit);

            WatchConfig.Instance.HardwareDeviceRepository.Changed += HardwareDeviceRepositoryOnChanged;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// The device most recently created by Add. When the repository later reports it,
        /// UpdateConfiguration selects it ahead of the previous selection. It is cleared only on a
        /// Delete change.
        /// </summary>
        private IDevice _createdWidget;

        private void Add(Type pDeviceType) {
            // The instance is built by full type name through the factory and only handed to the
            // editor; it appears in DeviceList only once the repository raises Changed with it.
            var widget = (IDevice) WatchConfig.InstanceFactory.InstantiateByName(pDeviceType.FullName);

            _createdWidget = widget;

            new OpenEditorCommand().Execute(widget);
        }

        private static bool CanExecuteAlwaysCommand(IDevice device) {
            return device != null;
        }

        private void EditExecuted() {
            new OpenEditorCommand().Execute(SelectedDevice);
        }

        private bool CanExecuteEdit() {
            return CanExecuteAlwaysCommand(SelectedDevice);
        }

        private static void DeviceTypePropertyChanged(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs e) {
            var deviceSelector = (DeviceSelector) dependencyObject;

            // For a concrete type, DeviceTypes and HasMultipleTypes keep their previous values.
            // For an interface, every non-abstract class exported by the library assemblies or the
            // Sensor assembly that implements it is listed.
            if (((Type) e.NewValue).IsInterface || ((Type) e.NewValue).IsAbstract) {
                var availableDeviceTypes = from assembly in
                                           LibraryManager.Instance.LibraryAssemblies.Concat(
                                               new[] {typeof(Sensor).Assembly
                                               })
                                           from type in assembly.ExportedTypes
                                           where type.IsInterface == false
                                           where ((Type) e.NewValue).IsAssignableFrom(type)
                                           where type.IsAbstract == false
                                           select type;

                // Each type is paired with its display name, and the pairs are sorted by that
                // name.
                deviceSelector.DeviceTypes = availableDeviceTypes.Select(t => Tuple.Create(t, t.GetDisplayName()))
                    .OrderBy(t => t.Item2)
                    .ToList();

                deviceSelector.HasMultipleTypes = true;
            }

            // Runs for concrete and abstract types alike, so the list always reflects the new
            // filter.
            deviceSelector.UpdateConfiguration();
        }

        private void HardwareDeviceRepositoryOnChanged(object sender, HardwareDeviceRepositoryChangedEventArgs e) {
            UpdateConfiguration();

            // The list is refreshed before this check, so deletes still update DeviceList;
            // afterwards the created device is no longer preferred.
            if (e.Action != RepositoryChangedAction.Delete) {
                return;
            }

            _createdWidget = null;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e) {
            // Detaches from the repository so its later changes no longer reach this control.
            WatchConfig.Instance.HardwareDeviceRepository.Changed -= HardwareDeviceRepositoryOnChanged;
        }

        private void UpdateConfiguration() {
            // Invoke runs the delegate synchronously on the control's dispatcher thread, where its
            // dependency properties must be set, whichever thread raised the change.
            Dispatcher.Invoke(
                delegate {
                    // Captured before DeviceList is replaced so the same device can be found again
                    // by Guid among the new instances.
                    var selectedDevice = SelectedDevice;

                    var deviceList = WatchConfig.Instance.HardwareDeviceRepository.Where(
                            d => DeviceType.IsInstanceOfType(d))
                        .OrderBy(d => d.Name)
                        .ToList();

                    DeviceList = deviceList;

                    // SingleOrDefault throws if two listed devices share that Guid. With no
                    // created device the predicate is false for every item, giving null.
                    var singleOrDefault = deviceList.SingleOrDefault(d => _createdWidget != null && d.Guid.Equals(_createdWidget.Guid));

                    // Fallback to the prior selection. If neither is found, for example after the
                    // selected device was deleted, SelectedDevice becomes null and Edit is
                    // disabled.
                    if (singleOrDefault == null) {
                        singleOrDefault = deviceList.SingleOrDefault(d => selectedDevice != null && d.Guid.Equals(selectedDevice.Guid));
                    }

                    SelectedDevice = singleOrDefault;
                });
        }

        #region Properties

        public static readonly DependencyProperty DeviceTypeProperty;
        public static readonly DependencyProperty DeviceTypesProperty;
        public static readonly DependencyProperty DeviceListProperty;
        public static readonly DependencyProperty HasMultipleTypesProperty;
        public static readonly DependencyProperty SelectedDeviceProperty;

        private readonly ICommand _createCommand;

        private readonly ICommand _editCommand;

        public ICommand CreateCommand {
            get { return _createCommand; }
        }

        public ICommand EditCommand {
            get { return _editCommand; }
        }

        public IEnumerable<IDevice> DeviceList {
            get { return (IEnumerable<IDevice>) GetValue(DeviceListProperty); }
            set { SetValue(DeviceListProperty, value); }
        }

        public Type DeviceType {
            get { return (Type) GetValue(DeviceTypeProperty); }
            set { SetValue(DeviceTypeProperty, value); }
        }

        public List<Tuple<Type, string>> DeviceTypes {
            get { return (List<Tuple<Type, string>>) GetValue(DeviceTypesProperty); }
            // Only the DeviceType change callback fills this list.
            private set { SetValue(DeviceTypesProperty, value); }
        }

        public bool HasMultipleTypes {
            get { return (bool) GetValue(HasMultipleTypesProperty); }
            set { SetValue(HasMultipleTypesProperty, value); }
        }

        public IDevice SelectedDevice {
            get { return (IDevice) GetValue(SelectedDeviceProperty); }
            set { SetValue(SelectedDeviceProperty, value); }
        }

        #endregion
    }
}
