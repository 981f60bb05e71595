using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Device;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareIO16Device type.
    /// </summary>
    public class ClewareIO16DeviceMapping : ClewareSubClassMapping<ClewareIO16Device>
    {
    }
}
