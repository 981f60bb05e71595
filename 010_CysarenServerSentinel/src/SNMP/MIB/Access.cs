/*
 * Lists MIB object access levels; NotAccessible is the default value.
 */
namespace Cysaren.ServerSentinel.SNMP.MIB
{
    public enum Access
    {
        NotAccessible,
        AccessibleForNotify,
        ReadOnly,
        ReadWrite,
        ReadCreate,
        WriteOnly
    }
}
