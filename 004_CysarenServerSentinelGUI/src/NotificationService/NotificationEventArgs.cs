/*
 * Basic payload of caption, message and type; NotificationBehavior shows only this exact type as a
 * plain notice, and the subclasses are dispatched by their own types.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class NotificationEventArgs : NotificationBaseEventArgs {
		public string Caption { get; private set; }

		public string Message { get; private set; }

		public NotificationType Type { get; private set; }

		public NotificationEventArgs(string pCaption, string pMessage, NotificationType pType) {
			Caption = pCaption;
			Message = pMessage;
			Type = pType;
		}
	}
}
