namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Management;

    // __NAMESPACE "ROOT\CIMV2"
    [NamespaceAttribute("ROOT\\CIMV2")]
    public class Win32_SystemDevices : WmiWrapperBase
    {
        /// <summary>
        /// Association linking a system to its devices; both keys together identify one link.
        /// </summary>
        public Win32_SystemDevices(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession)
        {
        }

        [KeyAttribute]
        public Int16 GroupComponent
        {
            // The Int16 cast throws if the provider supplies this reference as a path string.
            get { return (Int16)GetValue("GroupComponent"); }
        }

        [KeyAttribute]
        public Int16 PartComponent
        {
            get { return (Int16)GetValue("PartComponent"); }
        }
    }
}
