/*
 * Contract for showing a captioned message tagged with a notification type.
 */
namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public interface INotificationService
	{
		void Show(string pCaption, string pMessage, NotificationType pType);
	}
}
