using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the resource mapping for the ClewareContactDevice type.
    /// </summary>
    public class ClewareContactDeviceResourceMapping : ResourceMapping<ClewareContactDevice>
    {
        /// <summary>
        /// Provides the resource mapping for the ClewareContactDevice type.
        /// </summary>
        public ClewareContactDeviceResourceMapping()
        {
            // These strings and icons name and picture the ClewareContactDevice type wherever it
            // is listed.
            DisplayName = ClewareContactDeviceResources.Type_DisplayName;
            Description = ClewareContactDeviceResources.Type_Description;
            // Icons are added at three sizes: 16, 32 and 48.
            AddIcon(ClewareContactDeviceResources.Type_Icon_16x);
            AddIcon(ClewareContactDeviceResources.Type_Icon_32x);
            AddIcon(ClewareContactDeviceResources.Type_Icon_48x);
        }
    }
}
