using Jam.ResourceUtils;
using Cysaren.Storage;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareMultiSwitchDevice type.
    /// </summary>
    public class ClewareMultiSwitchDeviceMapping : ClewareSubClassMapping<ClewareMultiSwitchDevice>
    {
    }
}
