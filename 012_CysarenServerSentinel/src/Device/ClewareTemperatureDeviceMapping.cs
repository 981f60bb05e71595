using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareTemperatureDevice type.
    /// </summary>
    public class ClewareTemperatureDeviceMapping : ClewareSubClassMapping<ClewareTemperatureDevice>
    {
    }
}
