/*
 * Holds the target's IP string and port, the community string, the SNMP protocol version and a
 * version-3 credential, all settable.
 */
using Cysaren.ServerSentinel.SNMP.Enum;

namespace Cysaren.ServerSentinel.SNMP
{
    public interface ISnmpConfig
    {
        string IP { get; set; }
        int Port { get; set; }
        string Community { get; set; }
        SnmpProtocolVersion SnmpVersion { get; set; }
        SnmpV3Credential Credential { get; set; }
    }
}
