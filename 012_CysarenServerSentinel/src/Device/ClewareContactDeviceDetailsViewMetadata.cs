using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the metadata for the view and view model of a ClewareContactDevice.
    /// </summary>
    [HardwareControllerMetadataAttribute]
    public class ClewareContactDeviceDetailsViewMetadata : ControlClassMetadata<ClewareContactDevice>
    {
        /// <summary>
        /// Kept so that refreshes can target the one state value created in the constructor.
        /// </summary>
        private readonly IValueMetadata mStateValueMetadata;

        /// <summary>
        /// Creates a new instance of a metadata builder for a ClewareContactDevice.
        /// </summary>
        /// <param name="pDisplayedDevice">The ClewareContactDevice instance whose metadata to create</param>
        public ClewareContactDeviceDetailsViewMetadata(ClewareContactDevice pDisplayedDevice)
            : base(pDisplayedDevice)
        {
            // Clears the tooltip for the serial number on this details view only.
            Property(x => x.SerialNumber, _ => _.ToolTip = null);
            mStateValueMetadata = Value(ClewareContactDeviceResources.Value_State_DisplayName);
            // The refresh action reads the state at once, unlike the delayed read started below.
            Action(ClewareContactDeviceResources.Action_Refresh_DisplayName, RefreshNow);
            // Starts the first read off the calling thread, so building the metadata does not wait
            // on the device.
            Task.Run(RefreshLaterAsync);
        }

        /// <summary>
        /// Updates the data displayed in the UI immediately or after a short delay in the background.
        /// </summary>
        /// <param name="pDisplayNow">True to update the data immediately, false to update it after a short delay.</param>
        private void UpdateDataDisplayed(bool pDisplayNow = true)
        {
            // The lambda runs each time a value is read, so every refresh queries the device
            // again.
            ReadValue(mStateValueMetadata, () => EditObject.ReadState().GetDisplayName(), pDisplayNow);
        }

        private void RefreshNow()
        {
            UpdateDataDisplayed();
        }

        private void RefreshLaterAsync()
        {
            // Passes false, so the read happens after a short delay instead of at once.
            UpdateDataDisplayed(false);
        }
    }
}
