using System;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Marks a wrapper property that is a key of its WMI class, i.e. part of the object path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public sealed class KeyAttribute : Attribute
    {
    }
}
