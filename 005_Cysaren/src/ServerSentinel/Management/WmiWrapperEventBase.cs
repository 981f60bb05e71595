using System.Management;

namespace Cysaren.ServerSentinel.Management
{
    /// <summary>
    /// Base of the wrappers of WMI event classes (classes derived from __Event), which can be
    /// watched through <see cref="WmiSession.ObserveEvents{TEvent}"/>.
    /// </summary>
    public abstract class WmiWrapperEventBase : WmiWrapperBase
    {
        protected WmiWrapperEventBase(ManagementBaseObject pManagementObject, WmiSession pSession)
            : base(pManagementObject, pSession)
        {
        }
    }
}
