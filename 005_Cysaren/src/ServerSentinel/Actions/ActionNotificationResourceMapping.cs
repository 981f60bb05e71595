/*
 * Labels only the MessageTemplate member of ActionNotification. Unlike the other mappings, it sets
 * no type name, description or icons.
 */
using Jam.ResourceUtils;


namespace Cysaren.ServerSentinel.Actions
{
	public class ActionNotificationResourceMapping : ResourceMapping<ActionNotification>
	{
		public ActionNotificationResourceMapping()
		{
			this.Member(x => x.MessageTemplate, x =>
				{
					x.DisplayName = ActionNotificationResources.Property_MessageTemplate_DisplayName;
					x.Description = ActionNotificationResources.Property_MessageTemplate_Description;
				});
		}
	}


}
