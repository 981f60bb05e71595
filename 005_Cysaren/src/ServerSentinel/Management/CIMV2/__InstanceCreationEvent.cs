/*
 * Wraps a ROOT\CIMV2 instance-creation event on WmiWrapperEventBase, exposing its security
 * descriptor bytes, creation time and created instance as read through the inherited GetValue.
 */
namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Management;

    // __NAMESPACE "ROOT\CIMV2"
    [NamespaceAttribute("ROOT\\CIMV2")]
    public class __InstanceCreationEvent : WmiWrapperEventBase
    {
        public __InstanceCreationEvent(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession)
        {
        }

        // Users' ACE

        public Byte[] SECURITY_DESCRIPTOR
        {
            get { return (Byte[])GetValue("SECURITY_DESCRIPTOR"); }
        }

        public Object TargetInstance
        {
            // Returned uncast as Object, so callers must cast it to the shape they expect.
            get { return GetValue("TargetInstance"); }
        }

        public UInt64 TIME_CREATED
        {
            get { return (UInt64)GetValue("TIME_CREATED"); }
        }
    }
}
