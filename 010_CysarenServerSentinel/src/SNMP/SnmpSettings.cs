/*
 * Text settings with a sensor flag and an SNMP editor type added.
 */
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.SNMP
{
	public class SnmpSettings : TextSettings
	{
		public bool IsSensor { get; set; }
		public SnmpEditorType EditorType { get; set; }
	}
}
