using Cysaren.DataModel.Attributes;
using Jam.Observables;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Metadata;
using System;
using System.Threading.Tasks;

// ReSharper disable InconsistentNaming
namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the metadata for the view and view-model of a ClewareHumidityDevice.
    /// </summary>
    [HardwareControllerMetadataAttribute]
    public class ClewareHumidityDeviceDetailsViewMetadata : ControlClassMetadata<ClewareHumidityDevice>
    {
        /// <summary>
        /// Converters are kept per instance and reused on every refresh.
        /// </summary>
        private readonly TypeConverterPercentage mHumidityValueTypeConverter = new TypeConverterPercentage();
        private readonly FormattedTemperatureTypeConverter mTemperatureValueTypeConverter = new FormattedTemperatureTypeConverter();
        private readonly IValueMetadata mTemperatureValueMetadata;
        private readonly IValueMetadata mHumidityValueMetadata;

        /// <summary>
        /// Creates a new instance of a metadata builder for a ClewareHumidityDevice.
        /// </summary>
        /// <param name="pDisplayedDevice">The ClewareHumidityDevice instance whose metadata to create</param>
        public ClewareHumidityDeviceDetailsViewMetadata(ClewareHumidityDevice pDisplayedDevice)
            : base(pDisplayedDevice)
        {
            Property(x => x.SerialNumber, _ => _.ToolTip = null);
            // Temperature and humidity are separate values, each refreshed on its own.
            mTemperatureValueMetadata = Value(ClewareHumidityDeviceResources.MetadataProperty_Temperature);
            mHumidityValueMetadata = Value(ClewareHumidityDeviceResources.MetadataProperty_Humidity);
            // The refresh action reads both values at once.
            Action(ClewareHumidityDeviceResources.Action_Refresh_DisplayName, RefreshNow);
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
            ReadValue(mHumidityValueMetadata, () => mHumidityValueTypeConverter.ConvertToString(EditObject.ReadHumidity()), pDisplayNow);
            // Formats the reading through the temperature converter before it is shown.
            ReadValue(mTemperatureValueMetadata, () => mTemperatureValueTypeConverter.ConvertToString(EditObject.ReadTemperature()), pDisplayNow);
        }

        private void RefreshNow()
        {
            UpdateDataDisplayed();
        }

        /// <summary>
        /// Runs on a worker thread from the constructor and asks for the delayed form of the
        /// update.
        /// </summary>
        private void RefreshLaterAsync()
        {
            UpdateDataDisplayed(false);
        }
    }
}
