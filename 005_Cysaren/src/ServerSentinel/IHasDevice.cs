/*
 * Links an object to a device, exposed both as the device object and as a nullable Guid.
 */
using System;
using Cysaren.ServerSentinel.Devices;

namespace Cysaren.ServerSentinel
{
    public interface IHasDevice<out TDevice> where TDevice : IDevice
    {
        TDevice Device { get; }
        Guid? DeviceGuid { get; }
    }
}
