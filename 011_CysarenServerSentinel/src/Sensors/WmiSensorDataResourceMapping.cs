/*
 * Gives the WMI sensor result type its localized display name and description, and labels its
 * Result member, using strings from WmiSensorDataResources.
 */
namespace Cysaren.ServerSentinel.Sensors
{
    public class WmiSensorDataResourceMapping : Jam.ResourceUtils.ResourceMapping<WmiSensorData>
    {
        public WmiSensorDataResourceMapping() {
            DisplayName = WmiSensorDataResources.Type_DisplayName;
            Description = WmiSensorDataResources.Type_Description;

	        Member(x => x.Result, c => {
	            c.DisplayName = WmiSensorDataResources.Property_Result_DisplayName;
	            c.Description = WmiSensorDataResources.Property_Result_Description;
	        });
        }
    }
}
