/*
 * Carries a yes/no question to the handler and brings the answer back through Result; CanCancel
 * stays false unless the second constructor sets it.
 */
namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class ConfirmationEventArgs : NotificationEventArgs {
		public bool CanCancel { get; private set; }

		public bool? Result { get; set; }

		public ConfirmationEventArgs(string pCaption, string pMessage, NotificationType pType = NotificationType.Question)
			: base(pCaption, pMessage, pType) {
		}

		public ConfirmationEventArgs(string pCaption, string pMessage, bool pCanCancel, NotificationType pType = NotificationType.Question)
			: base(pCaption, pMessage, pType) {
			CanCancel = pCanCancel;
		}
	}
}
