using Cysaren.ExtensionMethods;
using Jam.Observables;
using Jam.Observables;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;
using System.Linq;

// ReSharper disable InconsistentNaming
namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Creates the metadata for a Cleware device.
    /// </summary>
    /// <typeparam name="TClewareDevice">The wrapper Cleware device.</typeparam>
    /// <typeparam name="TDevice">The Cleware device wrapped by the wrapper Cleware device.</typeparam>
    public class ClewareDeviceMetadata<TClewareDevice, TDevice> : DeviceMetadata<TClewareDevice>
        where TClewareDevice : ClewareDeviceBase, IDevice
        where TDevice : ClewareDevice
    {
        /// <summary>
        /// Creates the metadata for a Cleware device.
        /// </summary>
        /// <param name="pClewareDevice">The wrapper Cleware device.</param>
        public ClewareDeviceMetadata(TClewareDevice pClewareDevice)
            : base(pClewareDevice)
        {
            // All Cleware device types show their serial number in the same settings group.
            Group(ClewareDeviceBaseResources.Group_DeviceSettings, _ =>
            {
                _.Property(ditem => ditem.SerialNumber, pmetadata =>
                {
                    // The serial number is shown but cannot be edited here.
                    pmetadata.IsEditable = false;
                    // Lists the serial numbers of the connected devices of type TDevice, each with
                    // a null display name. The list is empty when none is attached.
                    pmetadata.ItemsSource = from dclewaredevice in ClewareApi.Instance.GetDevices<TDevice>()
                                            select new DisplayNameValuePair<long?>((long?)dclewaredevice.SerialNumber, null);
                    // A missing serial number is an error, so the device cannot be saved without
                    // one.
                    pmetadata.AddValidation(pvalue => pvalue.HasValue, ClewareDeviceBaseResources.Validation_SerialNumber_NotNull,
                        ValidationSeverity.Error);
                });
            });
        }
    }
}
