/*
 * Registers texts and icons for SnmpTrapSensor from SnmpTrapSensorResources. The constructor sets
 * the sensor-level display name and description and adds three icons. It then gives TrapPort,
 * TrapSource, EnterpriseOid and Oids each a display name and description.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class SnmpTrapSensorResourceMapping : ResourceMapping<SnmpTrapSensor>
	{
		public SnmpTrapSensorResourceMapping()
		{
			DisplayName = SnmpTrapSensorResources.TrapSensorDataHint;
			Description = SnmpTrapSensorResources.TrapSensorDataTitle;
			AddIcon(SnmpTrapSensorResources.TrapSensorIcon);
			AddIcon(SnmpTrapSensorResources.TrapSensorSmallIcon);
			AddIcon(SnmpTrapSensorResources.TrapSensorLargeIcon);

			// A member's texts come from whichever resource properties its own lambda assigns, so
			// changing a member's caption means editing that lambda.
			Member(x => x.TrapPort, y => {y.DisplayName = SnmpTrapSensorResources.EnterpriseOidCaption; y.Description = SnmpTrapSensorResources.TrapSourceCaption;});
			Member(x => x.TrapSource, y => {y.DisplayName = SnmpTrapSensorResources.OidsHint; y.Description = SnmpTrapSensorResources.OidsCaption;});
			Member(x => x.EnterpriseOid, y => {y.DisplayName = SnmpTrapSensorResources.TrapSensorHint; y.Description = SnmpTrapSensorResources.TrapSensorCaption;});
			Member(x => x.Oids, y => {y.DisplayName = SnmpTrapSensorResources.TrapPortCaption; y.Description = SnmpTrapSensorResources.TrapSensorTitle;});
		}
	}
}
