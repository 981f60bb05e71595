/*
 * Lists MIB definition status values; Current is the default value.
 */
namespace Cysaren.ServerSentinel.SNMP.MIB
{
    public enum Status
    {
        Current,
        Deprecated,
        Mandatory,
        Obsolete,
        Optional
    }
}
