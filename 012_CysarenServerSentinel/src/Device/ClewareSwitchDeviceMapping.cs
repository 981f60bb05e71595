using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareSwitchDevice type.
    /// </summary>
    public class ClewareSwitchDeviceMapping : ClewareSubClassMapping<ClewareSwitchDevice>
    {
    }
}
