/*
 * Attaches localized display names, descriptions and three icon sizes to the SMS notification
 * action type. It then gives four of its members, Price, Recipients, Retries and Device, their own
 * display name and description pairs from the same resource class.
 */
namespace Cysaren.ServerSentinel.Actions
{
	public class ActionNotificationSmsResourceMapping: Jam.ResourceUtils.ResourceMapping<ActionNotificationSms>
	{
		public ActionNotificationSmsResourceMapping(): base()
		{
			DisplayName = ActionNotificationSmsResources.Type_DisplayName;
			Description = ActionNotificationSmsResources.Type_Description;
			AddIcon(ActionNotificationSmsResources.Type_Icon_16x);
			AddIcon(ActionNotificationSmsResources.Type_Icon_32x);
			AddIcon(ActionNotificationSmsResources.Type_Icon_48x);
			
			// Each Member call takes a property selector and a configuration callback that fills
			// DisplayName and Description. A property without a call here receives no entries from
			// this mapping.
			Member(x => x.Price, conf =>
			{
				conf.DisplayName = ActionNotificationSmsResources.Property_Price_DisplayName;
				conf.Description = ActionNotificationSmsResources.Property_Price_Description;
			});
			
			Member(x => x.Recipients, conf =>
			{
				conf.DisplayName = ActionNotificationSmsResources.Property_Recipients_DisplayName;
				conf.Description = ActionNotificationSmsResources.Property_Recipients_Description;
			});
			
			Member(x => x.Retries, conf =>
			{
				conf.DisplayName = ActionNotificationSmsResources.Property_Retries_DisplayName;
				conf.Description = ActionNotificationSmsResources.Property_Retries_Description;
			});
			
			Member(x => x.Device, conf =>
			{
				conf.DisplayName = ActionNotificationSmsResources.Property_Device_DisplayName;
				conf.Description = ActionNotificationSmsResources.Property_Device_Description;
			});
			
		}
	}
}
