/*
 * Attaches localized presentation text to WmiSensor: a type display name, a description and icons
 * in 16, 32 and 48 pixel sizes, then a display name and description for each of ManagementPath,
 * Query, UncHost and Credential. Every string and image comes from the WmiSensorResources getters,
 * which look each key up through their resource manager under WmiSensorResources.Culture.
 */
namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiSensorResourceMapping :
		Jam.ResourceUtils.ResourceMapping<WmiSensor>
	{
		public WmiSensorResourceMapping()
		{
			this.DisplayName = WmiSensorResources.Type_DisplayName;
			// Each Bitmap getter result is upcast to Image, and the three sizes are added smallest
			// first.
			this.AddIcon((System.Drawing.Image)WmiSensorResources.Type_Icon_16x);
			this.AddIcon((System.Drawing.Image)WmiSensorResources.Type_Icon_32x);
			this.AddIcon((System.Drawing.Image)WmiSensorResources.Type_Icon_48x);
			this.Description = WmiSensorResources.Type_Description;

			this.Member(
				x => x.ManagementPath,
				as_ => {
					as_.DisplayName = WmiSensorResources.Property_ManagementPath_DisplayName;
					as_.Description = WmiSensorResources.Property_ManagementPath_Description;
				});
			this.Member(
				x => x.Query,
				as_ => {
					as_.DisplayName = WmiSensorResources.Property_Query_DisplayName;
					as_.Description = WmiSensorResources.Property_Query_Description;
				});
			this.Member(
				x => x.UncHost,
				as_ => {
					as_.DisplayName = WmiSensorResources.Property_UncHost_DisplayName;
					as_.Description = WmiSensorResources.Property_UncHost_Description;
				});
			this.Member(
				x => x.Credential,
				as_ => {
					as_.DisplayName = WmiSensorResources.Property_Credential_DisplayName;
					as_.Description = WmiSensorResources.Property_Credential_Description;
				});
		}
	}
}
