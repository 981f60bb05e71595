/*
 * Contract for asking a captioned, typed question with a nullable answer.
 */
namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public interface IConfirmationService
	{
		bool? Request(string pCaption, string pMessage, NotificationType pType, bool pCanCancel = false);
	}
}
