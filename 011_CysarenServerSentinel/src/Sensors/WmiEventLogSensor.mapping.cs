 /*
  * Attaches localized labels to the WmiEventLogSensor type and its settings. The constructor first
  * sets the type's display name, description and three icon sizes, then registers a display name
  * and description for each of seven members. Every value is read through a
  * WmiEventLogSensorResources getter, which asks ResourceManager at that moment using the class's
  * current Culture, so the text is fixed when this mapping is constructed.
  */
 namespace Cysaren.ServerSentinel.Sensors
{

	using Jam.ResourceUtils;

	public class WmiEventLogSensorResourceMapping : ResourceMapping<WmiEventLogSensor>
	{             
		public WmiEventLogSensorResourceMapping()
		{
			this.DisplayName = WmiEventLogSensorResources.Type_DisplayName;
			this.Description = WmiEventLogSensorResources.Type_Description;
			// Icons are added from smallest to largest (16, 32 and 48 pixels); each getter casts
			// the stored resource object to Bitmap.
			this.AddIcon(WmiEventLogSensorResources.Type_Icon_16x);
			this.AddIcon(WmiEventLogSensorResources.Type_Icon_32x);
			this.AddIcon(WmiEventLogSensorResources.Type_Icon_48x);
			this.Member(x => x.ComputersString, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_ComputersString_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_ComputersString_Description;
				});
			this.Member(x => x.EventLevels, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_EventLevels_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_EventLevels_Description;
				});
			this.Member(x => x.IDs, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_IDs_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_IDs_Description;
				});
			this.Member(x => x.Keywords, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_Keywords_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_Keywords_Description;
				});
			this.Member(x => x.SourceString, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_SourceString_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_SourceString_Description;
				});
			// LogsString takes its text from the TargetInstanceLogFiles resource keys, so renaming
			// either the member or those keys means checking the other.
			this.Member(x => x.LogsString, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_TargetInstanceLogFiles_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_TargetInstanceLogFiles_Description;
				});
			this.Member(x => x.User, o =>
				{
					o.DisplayName = WmiEventLogSensorResources.Property_User_DisplayName;
					o.Description = WmiEventLogSensorResources.Property_User_Description;
				});
		}
	}
}
