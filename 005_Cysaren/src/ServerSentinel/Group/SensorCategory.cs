/*
 * Categories a sensor can fall into; None is 0 and so the default.
 */
using System;

namespace Cysaren.ServerSentinel.Group
{
    public enum SensorCategory
    {
        None,
        Harddisk,
        Mail,
        Network,
        OperatingSystem,
        USB
    }
}
