using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the resource mapping for the ClewareIO16Device type.
    /// </summary>
    public class ClewareIO16DeviceResourceMapping : ResourceMapping<ClewareIO16Device>
    {
        /// <summary>
        /// Provides the resource mapping for the ClewareIO16Device type.
        /// </summary>
        public ClewareIO16DeviceResourceMapping()
        {
            // Sets the type name, the description and the 16, 32 and 48 pixel icons for
            // ClewareIO16Device.
            DisplayName = ClewareIO16DeviceResources.Type_DisplayName;
            Description = ClewareIO16DeviceResources.Type_Description;
            AddIcon(ClewareIO16DeviceResources.Type_Icon_16x);
            AddIcon(ClewareIO16DeviceResources.Type_Icon_32x);
            AddIcon(ClewareIO16DeviceResources.Type_Icon_48x);
        }
    }
}
