/*
 * Contract for showing a typed, captioned message together with custom actions.
 */
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.GUI.NotificationService
{
	public interface ICustomActionsService
	{
		void Show(string pCaption, string pMessage, NotificationType pType, IEnumerable<CustomAction> pActions);
	}
}
