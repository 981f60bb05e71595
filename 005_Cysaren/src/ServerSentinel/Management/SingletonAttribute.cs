using System;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Marks a wrapper of a WMI class that has only one instance (the WMI "singleton" qualifier).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SingletonAttribute : Attribute
    {
    }
}
