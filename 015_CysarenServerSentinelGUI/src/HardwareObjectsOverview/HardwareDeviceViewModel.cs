/*
 * Wraps one device for display, exposing its name, description, type display name and two icons.
 * It also holds view models for the objects that reference the device. The constructor fills that
 * collection first and then subscribes to its changes, so HasReferencingObjects stays in step with
 * it afterwards.
 */
using System.Linq;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.HardwareObjectsOverview {

    public sealed class HardwareDeviceViewModel : Jam.Observables.ObservableObject, Cysaren.ServerSentinel.GUI.Commands.IEditableViewModel<Cysaren.ServerSentinel.Devices.IDevice> {
        public string Name { get { return this.Device.Name; } }
        public string Description { get { return this.Device.Description; } }
        private readonly Cysaren.ServerSentinel.Devices.IDevice deviceField;
        public Cysaren.ServerSentinel.Devices.IDevice Device { get { return deviceField; } }
        /// <summary>
        /// Stored through the base class's keyed value store under this name, unlike the other
        /// properties, which read straight from the device or from fields.
        /// </summary>
        public bool HasReferencingObjects { get { return this.GetValue<bool>("HasReferencingObjects"); } private set { this.SetValue<bool>(value, "HasReferencingObjects"); } }
        private readonly System.Windows.Media.Imaging.BitmapImage iconSmallField;
        public System.Windows.Media.Imaging.BitmapImage IconSmall { get { return iconSmallField; } }
        private readonly System.Windows.Media.Imaging.BitmapImage iconLargeField;
        public System.Windows.Media.Imaging.BitmapImage IconLarge { get { return iconLargeField; } }
        /// <summary>
        /// Computed from the device's runtime type on every read rather than cached.
        /// </summary>
        public string TypeDisplayName { get { return Device.GetType().GetDisplayName(); } }

        private readonly System.Collections.ObjectModel.ObservableCollection<Cysaren.ServerSentinel.GUI.ReferencingObjectViewModel> referencingObjectsField = new System.Collections.ObjectModel.ObservableCollection<Cysaren.ServerSentinel.GUI.ReferencingObjectViewModel>();
        public System.Collections.ObjectModel.ObservableCollection<Cysaren.ServerSentinel.GUI.ReferencingObjectViewModel> ReferencingObjects { get { return referencingObjectsField; } }
         #region Constructor(s)
         public HardwareDeviceViewModel(Cysaren.ServerSentinel.Devices.IDevice pDevice, System.Collections.Generic.IEnumerable<Cysaren.DataModel.Interfaces.IDescriptive> pReferencingObjects) {
             this.deviceField = pDevice;
             // Filling happens before the handler is attached, so these adds raise no flag
             // updates; the next line sets the flag once. For example, two referencing objects
             // give true.
             pReferencingObjects.Select(c => new ReferencingObjectViewModel(c)).ForEach(this.ReferencingObjects.Add);
             this.HasReferencingObjects = this.ReferencingObjects.Any();
             this.ReferencingObjects.CollectionChanged += this.OnReferencingObjectsOnCollectionChanged;
             // If the type has no icon, the null-conditional leaves the image null. ExtraSmall
             // feeds IconSmall and Small feeds IconLarge.
             this.iconSmallField = pDevice.GetType().GetIcon(Jam.Utils.IconSize.ExtraSmall)?.ToBitmapImage();
             this.iconLargeField = pDevice.GetType().GetIcon(Jam.Utils.IconSize.Small)?.ToBitmapImage();
         }
         #endregion
         /// <summary>
         /// Explicit implementation, so the device is exposed as the edited object only through the
         /// interface.
         /// </summary>
         Cysaren.ServerSentinel.Devices.IDevice Cysaren.ServerSentinel.GUI.Commands.IEditableViewModel<Cysaren.ServerSentinel.Devices.IDevice>.EditableObject { get { return this.Device; } }

        /// <summary>
        /// Recomputes the flag after any add, remove or reset. Removing the last of two items turns
        /// it from true to false.
        /// </summary>
        private void OnReferencingObjectsOnCollectionChanged(object pSender, System.Collections.Specialized.NotifyCollectionChangedEventArgs pEventArgs) {
            this.HasReferencingObjects = this.ReferencingObjects.Any();
        }
    }
}
