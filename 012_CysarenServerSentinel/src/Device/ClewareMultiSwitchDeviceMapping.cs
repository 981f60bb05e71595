using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Device;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareMultiSwitchDevice type.
    /// </summary>
    public class ClewareMultiSwitchDeviceMapping : ClewareSubClassMapping<ClewareMultiSwitchDevice>
    {
    }
}
