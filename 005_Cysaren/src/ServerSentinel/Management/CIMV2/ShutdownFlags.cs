/*
 * Bit flags that combine with OR; for example Reboot | Force is 6, and LogOff is 0.
 */
using System;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
    [Flags]
    public enum ShutdownFlags
    {
        LogOff = 0,
        Shutdown = 1,
        Reboot = 2,
        Force = 4,
        PowerOff = 8
    }
}
