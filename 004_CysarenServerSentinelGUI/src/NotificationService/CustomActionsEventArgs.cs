/*
 * Notification arguments that also carry custom actions, copied in from the params array at
 * construction; the list itself stays mutable through Actions.
 */
using System.Collections.Generic;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class CustomActionsEventArgs : NotificationEventArgs {
		public IList<CustomAction> Actions {
			get { return mActions; }
		}
		private readonly IList<CustomAction> mActions = new List<CustomAction>();

		public CustomActionsEventArgs(string pCaption, string pMessage, NotificationType pType, params CustomAction[] pActions) :
			base(pCaption, pMessage, pType) {
			mActions.AddRange(pActions);
		}
	}
}
