using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// Binds the shared Cleware base mapping to SwitchDevice.
    /// </summary>
    public class ClewareDeviceBaseOfSwitchDeviceMapping : ClewareDeviceBaseOfTDeviceMapping<SwitchDevice>
    {
    }
}
