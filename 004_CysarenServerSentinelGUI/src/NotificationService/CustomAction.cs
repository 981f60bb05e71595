/*
 * Pairs a callback with its caption and optional description; all three are fixed at construction
 * and then shown by a custom-actions service.
 */
using System;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class CustomAction {
		public Action Action { get; private set; }
		public string Caption { get; private set; }
		public string Description { get; private set; }

		public CustomAction(Action pAction, string pCaption, string pDescription = null) {
			Action = pAction;
			Caption = pCaption;
			Description = pDescription;
		}
	}
}
