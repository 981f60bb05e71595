/*
 * Lists SNMP protocol versions 1 to 3; Version1 is the default value.
 */
namespace Cysaren.ServerSentinel.SNMP.Enum
{
    public enum SnmpProtocolVersion
    {
        Version1,
        Version2,
        Version3
    }
}
