/*
 * Shows notices and yes/no questions with the WPF MessageBox, casting NotificationType straight to
 * MessageBoxImage.
 */
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class MessageBoxService : INotificationService, IConfirmationService {

		public void Show(string pCaption, string pMessage, NotificationType pType) {
			MessageBox.Show(pMessage, pCaption, MessageBoxButton.OK, (MessageBoxImage)pType, MessageBoxResult.OK);
		}

		public bool? Request(string pCaption, string pMessage, NotificationType pType, bool pCanCancel = false) {
			MessageBoxButton lButton = pCanCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo;
			MessageBoxResult lResult = MessageBox.Show(pMessage, pCaption, lButton, (MessageBoxImage)pType);
			// Yes maps to true and No to false; any other result, such as Cancel, comes back as
			// null.
			if (lResult == MessageBoxResult.Yes) {
				return true;
			}
			if (lResult == MessageBoxResult.No) {
				return false;
			}
			return null;
		}
	}
}
