using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Device;
using System.Linq.Expressions;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Provides the mapping for the ClewareSignalLightDevice type.
    /// </summary>
    public class ClewareSignalLightDeviceMapping : ClewareSubClassMapping<ClewareSignalLightDevice>
    {
    }
}
