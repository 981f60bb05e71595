/*
 * Notification kinds whose values equal the matching MessageBoxImage members, so a cast converts
 * between the two types.
 */
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public enum NotificationType
	{
		None = MessageBoxImage.None,
		Error = MessageBoxImage.Error,
		Question = MessageBoxImage.Question,
		Warning = MessageBoxImage.Warning,
		Information = MessageBoxImage.Information,
	}
}
