/*
 * Lets an object raise notification events carrying NotificationBaseEventArgs to subscribers.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public interface INotify
	{
		event EventHandler<NotificationBaseEventArgs> Notification;
	}
}
