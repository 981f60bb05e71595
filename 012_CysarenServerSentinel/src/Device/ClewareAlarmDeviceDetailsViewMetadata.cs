using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;

// ReSharper disable InconsistentNaming

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the metadata for the view and view-model of a ClewareAlarmDevice.
    /// </summary>
    [HardwareControllerMetadataAttribute]
    public class ClewareAlarmDeviceDetailsViewMetadata : ControlClassMetadata<ClewareAlarmDevice>
    {
        /// <summary>
        /// Creates the metadata for the view and view-model of a ClewareAlarmDevice.
        /// </summary>
        /// <param name="pDisplayedDevice">The ClewareAlarmDevice instance whose metadata to create.</param>
        public ClewareAlarmDeviceDetailsViewMetadata(ClewareAlarmDevice pDisplayedDevice)
            : base(pDisplayedDevice)
        {

            // This view shows only the serial number, with its tooltip cleared. It has no live
            // values or refresh action.
            Property(x => x.SerialNumber, _ => _.ToolTip = null);
        }
    }
}
