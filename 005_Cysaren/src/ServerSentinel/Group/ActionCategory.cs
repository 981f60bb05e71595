/*
 * Categories an action can fall into; None is 0 and so the default.
 */
using System;

namespace Cysaren.ServerSentinel.Group
{
    public enum ActionCategory
    {
        None,
        Internal,
        Notification,
        Hardware,
        Network,
        OperatingSystem
    }
}
