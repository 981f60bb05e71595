using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the resource mapping for the ClewareHumidityDevice type.
    /// </summary>
    public class ClewareHumidityDeviceResourceMapping : ResourceMapping<ClewareHumidityDevice>
    {
        /// <summary>
        /// Provides the resource mapping for the ClewareHumidityDevice type.
        /// </summary>
        public ClewareHumidityDeviceResourceMapping()
        {
            DisplayName = ClewareHumidityDeviceResources.Type_DisplayName;
            Description = ClewareHumidityDeviceResources.Type_Description;
            AddIcon(ClewareHumidityDeviceResources.Type_Icon_16x);
            AddIcon(ClewareHumidityDeviceResources.Type_Icon_32x);
            AddIcon(ClewareHumidityDeviceResources.Type_Icon_48x);
        }
    }
}
