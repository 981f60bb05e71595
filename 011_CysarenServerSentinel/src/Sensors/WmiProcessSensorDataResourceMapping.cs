/*
 * Sets the display name and description of the WmiProcessSensorData type; its member labels are
 * defined in the base type's resource mapping.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using Jam.ResourceUtils;

	public class WmiProcessSensorDataResourceMapping : ResourceMapping<WmiProcessSensorData>
	{
		public WmiProcessSensorDataResourceMapping()
		{
			this.DisplayName = WmiProcessSensorDataResources.Type_DisplayName;
			this.Description = WmiProcessSensorDataResources.Type_Description;
		}
	}
}
