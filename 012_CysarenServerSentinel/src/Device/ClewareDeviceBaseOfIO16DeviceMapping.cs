/*
 * Closes the generic base mapping over IO16Device without adding any members.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    public class ClewareDeviceBaseOfIO16DeviceMapping : ClewareDeviceBaseOfTDeviceMapping<IO16Device>
    {
    }
}
