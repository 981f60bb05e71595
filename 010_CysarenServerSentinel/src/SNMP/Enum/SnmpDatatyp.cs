/*
 * Names SNMP value types; Unknown is the first member and so the enum's default value.
 */
namespace Cysaren.ServerSentinel.SNMP.Enum
{
    public enum SnmpDatatyp
    {
        Unknown,
        Counter32,
        Counter64,
        Integer32,
        IPAddress,
        Gauge32,
        NetAddress,
        Null,
        ObjectIdentifier,
        OctetString,
        Opaque,
        Sequence,
        TimeTicks
    }
}
