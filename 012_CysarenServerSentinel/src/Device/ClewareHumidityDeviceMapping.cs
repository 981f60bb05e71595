using Jam.ResourceUtils;
using Cysaren.Storage;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareHumidityDevice type.
    /// </summary>
    public class ClewareHumidityDeviceMapping : ClewareSubClassMapping<ClewareHumidityDevice>
    {
    }
}
