using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the resource mapping for the ClewareMultiSwitchDevice type.
    /// </summary>
    public class ClewareMultiSwitchDeviceResourceMapping : ResourceMapping<ClewareMultiSwitchDevice>
    {
        /// <summary>
        /// Provides the resource mapping for the ClewareMultiSwitchDevice type.
        /// </summary>
        public ClewareMultiSwitchDeviceResourceMapping()
        {
            // These strings and icons name and picture the ClewareMultiSwitchDevice type wherever
            // it is listed.
            DisplayName = ClewareMultiSwitchDeviceResources.Type_DisplayName;
            Description = ClewareMultiSwitchDeviceResources.Type_Description;
            // Icons are added at three sizes: 16, 32 and 48.
            AddIcon(ClewareMultiSwitchDeviceResources.Type_Icon_16x);
            AddIcon(ClewareMultiSwitchDeviceResources.Type_Icon_32x);
            AddIcon(ClewareMultiSwitchDeviceResources.Type_Icon_48x);
        }
    }
}
