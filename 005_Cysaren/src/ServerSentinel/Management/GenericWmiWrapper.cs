using System.Collections.Generic;
using System.Management;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Wrapper of any WMI object for which no typed wrapper exists, e.g. the result of a query
    /// entered by the user; its values are read by name through <see cref="Properties"/>.
    /// </summary>
    [Namespace(@"ROOT\CIMV2")]
    public class GenericWmiWrapper : WmiWrapperBase
    {
        public GenericWmiWrapper(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }

        /// <summary>
        /// The property names and values of the object.
        /// </summary>
        public IDictionary<string, object> Properties => Values;

        /// <summary>
        /// Value of the named property, or null.
        /// </summary>
        public object this[string pPropertyName] => GetValue(pPropertyName);
    }
}
