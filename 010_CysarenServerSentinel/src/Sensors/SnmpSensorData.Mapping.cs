/*
 * Attaches a display name and description from SnmpSensorDataResources to SnmpSensorData, with no
 * icons or member texts.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Sensors
{
	public class SnmpSensorDataResourceMapping : ResourceMapping<SnmpSensorData>
	{
		public SnmpSensorDataResourceMapping()
		{
			DisplayName = SnmpSensorDataResources.SensorDataHint;
			Description = SnmpSensorDataResources.SensorDataTitle;
		}
	}
}
