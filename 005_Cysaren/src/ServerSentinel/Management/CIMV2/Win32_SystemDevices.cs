/*
 * Wraps one ROOT\CIMV2 association instance, exposing its two key properties, GroupComponent and
 * PartComponent, as strings read through the inherited GetValue.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Management;

    // __NAMESPACE "ROOT\CIMV2"
    [NamespaceAttribute("ROOT\\CIMV2")]
    public class Win32_SystemDevices : WmiWrapperBase
    {
        public Win32_SystemDevices(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession)
        {
        }

        /// <summary>
        /// The two keys together identify one association instance, and each is a reference cast,
        /// so a null value comes back as null.
        /// </summary>
        [KeyAttribute]
        public string GroupComponent
        {
            // The provider supplies this reference as an object path string.
            get { return (string)GetValue("GroupComponent"); }
        }

        [KeyAttribute]
        public string PartComponent
        {
            get { return (string)GetValue("PartComponent"); }
        }
    }
}
