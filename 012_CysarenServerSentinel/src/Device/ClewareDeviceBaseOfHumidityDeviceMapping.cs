/*
 * Closes the generic base mapping over HumidityDevice without adding any members.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.Cleware;

namespace Cysaren.ServerSentinel.Device
{
    public class ClewareDeviceBaseOfHumidityDeviceMapping : ClewareDeviceBaseOfTDeviceMapping<HumidityDevice>
    {
    }
}
