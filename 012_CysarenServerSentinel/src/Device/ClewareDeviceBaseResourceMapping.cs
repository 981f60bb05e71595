using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the resource mapping for the ClewareDeviceBase type.
    /// </summary>
    public class ClewareDeviceBaseResourceMapping : ResourceMapping<ClewareDeviceBase>
    {
        /// <summary>
        /// Creates a resource mapping for the ClewareDeviceBase class.
        /// </summary>
        public ClewareDeviceBaseResourceMapping()
        {
            // Declared on the base type, so every Cleware device shares this serial number label
            // and description.
            Member(x => x.SerialNumber, _ =>
            {
                _.DisplayName = ClewareDeviceBaseResources.Property_SerialNumber_DisplayName;
                _.Description = ClewareDeviceBaseResources.Property_SerialNumber_Description;
            });
        }
    }
}
