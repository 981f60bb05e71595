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
