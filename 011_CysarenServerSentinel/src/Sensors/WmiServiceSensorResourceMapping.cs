namespace Cysaren.ServerSentinel.Sensors
{
	public class WmiServiceSensorResourceMapping :
		Jam.ResourceUtils.ResourceMapping<WmiServiceSensor>
	{
		public WmiServiceSensorResourceMapping()
		{
			this.DisplayName = WmiServiceSensorResources.Type_DisplayName;
			// WmiServiceSensor gets a display name, three icon sizes and a description, and its
			// ServiceName property gets its own display name and description, all read from
			// WmiServiceSensorResources.
			this.AddIcon((System.Drawing.Image)WmiServiceSensorResources.Type_Icon_16x);
			this.AddIcon((System.Drawing.Image)WmiServiceSensorResources.Type_Icon_32x);
			this.AddIcon((System.Drawing.Image)WmiServiceSensorResources.Type_Icon_48x);
			this.Description = WmiServiceSensorResources.Type_Description;

			this.Member(
				x => x.ServiceName,
				as_ => {
					as_.DisplayName = WmiServiceSensorResources.Property_ServiceName_DisplayName;
					as_.Description = WmiServiceSensorResources.Property_ServiceName_Description;
				});
		}
	}
}
