/*
 * Supplies localized display names and descriptions from WmiServiceSensorDataResources for
 * WmiServiceSensorData and for its Path, Started, StartMode and State properties, the same four
 * members that WmiServiceSensorDataMapping persists. Unlike the sensor mappings, no icons are
 * added for this data type.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiServiceSensorDataResourceMapping :
		Jam.ResourceUtils.ResourceMapping<WmiServiceSensorData>
	{
		public WmiServiceSensorDataResourceMapping()
		{
			this.DisplayName = WmiServiceSensorDataResources.Type_DisplayName;
			this.Description = WmiServiceSensorDataResources.Type_Description;

			// Each Member call pairs a property selector with a callback that sets that member's
			// text, so a newly persisted property needs its own entry here.
			this.Member(
				x => x.Path,
				as_ => {
					as_.DisplayName = WmiServiceSensorDataResources.Property_Path_DisplayName;
					as_.Description = WmiServiceSensorDataResources.Property_Path_Description;
				});
			this.Member(
				x => x.Started,
				as_ => {
					as_.DisplayName = WmiServiceSensorDataResources.Property_Started_DisplayName;
					as_.Description = WmiServiceSensorDataResources.Property_Started_Description;
				});
			this.Member(
				x => x.StartMode,
				as_ => {
					as_.DisplayName = WmiServiceSensorDataResources.Property_StartMode_DisplayName;
					as_.Description = WmiServiceSensorDataResources.Property_StartMode_Description;
				});
			this.Member(
				x => x.State,
				as_ => {
					as_.DisplayName = WmiServiceSensorDataResources.Property_State_DisplayName;
					as_.Description = WmiServiceSensorDataResources.Property_State_Description;
				});
		}
	}
}
