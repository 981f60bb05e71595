/*
 * Registers a display name, read from resource strings, for each of the three SNMP protocol
 * versions, so ResourceMapping can show every enum value as readable text.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.SNMP.Enum
{
	public class SnmpProtocolVersionResourceMapping : ResourceMapping<SnmpProtocolVersion>
	{
		public SnmpProtocolVersionResourceMapping()
		{
			Member(SnmpProtocolVersion.Version1, c => c.DisplayName = SnmpProtocolVersionResources.Version1DisplayName);
			Member(SnmpProtocolVersion.Version2, c => c.DisplayName = SnmpProtocolVersionResources.Version2DisplayName);
			Member(SnmpProtocolVersion.Version3, c => c.DisplayName = SnmpProtocolVersionResources.Version3DisplayName);
		}
	}
}
