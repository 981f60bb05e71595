/*
 * Attaches Pop3Sensor's localized name, description and 16, 32 and 48 pixel icons from
 * Pop3SensorResources, and labels only its Encryption setting with a display name and description.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	using System.Drawing;
	using Jam.ResourceUtils;
	using Cysaren.ServerSentinel.Sensors;

	public class Pop3SensorResourceMapping : ResourceMapping<Pop3Sensor>
	{
		public Pop3SensorResourceMapping()
		{
			DisplayName = Pop3SensorResources.Type_DisplayName;
			Description = Pop3SensorResources.Type_Description;
			AddIcon((Image)Pop3SensorResources.Type_Icon_16x);
			AddIcon((Image)Pop3SensorResources.Type_Icon_32x);
			AddIcon((Image)Pop3SensorResources.Type_Icon_48x);
			
			Member(x => x.Encryption, x =>
			{
				x.DisplayName = Pop3SensorResources.Property_Encryption_DisplayName;
				x.Description = Pop3SensorResources.Property_Encryption_Description;
			});
		}
	}
}
