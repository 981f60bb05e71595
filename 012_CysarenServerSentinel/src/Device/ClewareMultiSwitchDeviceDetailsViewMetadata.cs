using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Extensions;
using Cysaren.ServerSentinel.Metadata;
using System;
using System.Threading.Tasks;

// ReSharper disable InconsistentNaming

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the metadata for the view and view-model of a ClewareMultiSwitchDevice.
    /// </summary>
    [HardwareControllerMetadataAttribute]
    public class ClewareMultiSwitchDeviceDetailsViewMetadata : ControlClassMetadata<ClewareMultiSwitchDevice>
    {
        /// <summary>
        /// One value per socket, labelled Socket1 to Socket3 in the UI.
        /// </summary>
        private readonly IValueMetadata mSocket1Metadata;
        private readonly IValueMetadata mSocket2Metadata;
        private readonly IValueMetadata mSocket3Metadata;

        /// <summary>
        /// Creates a new instance of a metadata builder for a ClewareMultiSwitchDevice.
        /// </summary>
        /// <param name="pDisplayedDevice">The ClewareMultiSwitchDevice instance whose metadata to create</param>
        public ClewareMultiSwitchDeviceDetailsViewMetadata(ClewareMultiSwitchDevice pDisplayedDevice) : base(pDisplayedDevice)
        {
            // Clears the tooltip for the serial number on this details view only.
            Property(x => x.SerialNumber, _ => _.ToolTip = null);
            mSocket1Metadata = Value(ClewareMultiSwitchDeviceResources.Value_Socket1_DisplayName);
            mSocket2Metadata = Value(ClewareMultiSwitchDeviceResources.Value_Socket2_DisplayName);
            mSocket3Metadata = Value(ClewareMultiSwitchDeviceResources.Value_Socket3_DisplayName);
            // The refresh action reads all three sockets at once.
            Action(ClewareMultiSwitchDeviceResources.Action_Refresh_DisplayName, RefreshNow);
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
            // Socket numbers start at one and switch ids at zero: Socket1 reads Switch0, Socket3
            // reads Switch2.
            ReadValue(mSocket1Metadata, () => EditObject.GetSwitchState(SwitchId.Switch0), pDisplayNow);
            ReadValue(mSocket2Metadata, () => EditObject.GetSwitchState(SwitchId.Switch1), pDisplayNow);
            ReadValue(mSocket3Metadata, () => EditObject.GetSwitchState(SwitchId.Switch2), pDisplayNow);
        }

        private void RefreshNow()
        {
            UpdateDataDisplayed();
        }

        /// <summary>
        /// Passes false, so the background read is delayed instead of immediate.
        /// </summary>
        private void RefreshLaterAsync()
        {
            UpdateDataDisplayed(false);
        }
    }
}
