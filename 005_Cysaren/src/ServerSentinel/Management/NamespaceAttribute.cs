using System;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// The WMI namespace (for example ROOT\CIMV2) of the class a wrapper stands for; WmiSession
    /// opens its scope there.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class NamespaceAttribute : Attribute
    {
        public NamespaceAttribute(string pNamespace)
        {
            Namespace = pNamespace;
        }

        public string Namespace { get; }
    }
}
