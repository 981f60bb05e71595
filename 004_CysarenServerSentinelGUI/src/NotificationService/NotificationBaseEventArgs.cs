/*
 * Common base type for every payload raised through the Notification event.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public abstract class NotificationBaseEventArgs : EventArgs { }
}
