/*
 * Gives ActionNotificationNetSend its localized name, description and 16 and 32 pixel icons, and
 * labels its only mapped property, Computers. All of these are read once from
 * ActionNotificationNetSendResources during construction.
 */
using System.Windows.Controls;
using Jam.ResourceUtils;


namespace Cysaren.ServerSentinel.Actions
{
	public class ActionNotificationNetSendResourceMapping : ResourceMapping<ActionNotificationNetSend>
	{
		public ActionNotificationNetSendResourceMapping()
		{
			this.DisplayName = ActionNotificationNetSendResources.Type_DisplayName;
			this.Description = ActionNotificationNetSendResources.Type_Description;

			this.AddIcon(ActionNotificationNetSendResources.Type_Icon_16x);
			this.AddIcon(ActionNotificationNetSendResources.Type_Icon_32x);


			// properties

			this.Member(x => x.Computers, x =>
				{
					x.DisplayName = ActionNotificationNetSendResources.Property_Computers_DisplayName;
					x.Description = ActionNotificationNetSendResources.Property_Computers_Description;
				});
		}
	}


}
