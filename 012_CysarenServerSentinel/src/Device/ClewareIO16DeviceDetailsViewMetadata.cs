using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;

// ReSharper disable InconsistentNaming

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the metadata for the view and view-model of a ClewareIO16Device.
    /// </summary>
    [HardwareControllerMetadataAttribute]
    public class ClewareIO16DeviceDetailsViewMetadata : ControlClassMetadata<ClewareIO16Device>
    {
        private readonly IValueMetadata[] mPortValueMetadatas;

        /// <summary>
        /// Creates a new instance of a metadata builder for a ClewareIO16Device.
        /// </summary>
        /// <param name="pDisplayedDevice">The ClewareIO16Device instance whose metadata to create</param>
        public ClewareIO16DeviceDetailsViewMetadata(ClewareIO16Device pDisplayedDevice)
            : base(pDisplayedDevice)
        {
            // Clears the tooltip for the serial number on this details view only.
            Property(x => x.SerialNumber, _ => _.ToolTip = null);
            // One value per contact, Contact0 to Contact15.
            mPortValueMetadatas = new IValueMetadata[16];
            for (var dindex = 0; dindex < mPortValueMetadatas.Length; dindex++)
            {
                mPortValueMetadatas[dindex] = Value(ClewareIO16DeviceResources.Value_Contact_DisplayName.FormatString(dindex));
            }
            // The refresh action reads all contacts at once.
            Action(ClewareIO16DeviceResources.Action_Refresh_DisplayName, RefreshNow);
            // Starts the first read off the calling thread, so building the metadata does not wait
            // on the device.
            System.Threading.Tasks.Task.Run(RefreshLaterAsync);
        }

        /// <summary>
        /// Updates the data displayed in the UI immediately or after a short delay in the background.
        /// </summary>
        /// <param name="pDisplayNow">True to update the data immediately, false to update it after a short delay.</param>
        private void UpdateDataDisplayed(bool pDisplayNow = true)
        {
            // One value entry per port. Its array index sets the contact that is read.
            for (var dindex = 0; dindex < mPortValueMetadatas.Length; dindex++)
            {
                // Declared inside the loop so each lambda captures its own contact. Index 0 is
                // cast from 16, index 1 from 17.
                ContactId dcontactId = (ContactId)(dindex + 16);
                ReadValue(mPortValueMetadatas[dindex], () => EditObject.ReadState(dcontactId).GetDisplayName(), pDisplayNow);
            }
        }

        private void RefreshNow()
        {
            UpdateDataDisplayed();
        }

        private void RefreshLaterAsync()
        {
            UpdateDataDisplayed(false);
        }
    }
}
