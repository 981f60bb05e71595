using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Device;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareHumidityDevice type.
    /// </summary>
    public class ClewareHumidityDeviceMapping : ClewareSubClassMapping<ClewareHumidityDevice>
    {
    }
}
