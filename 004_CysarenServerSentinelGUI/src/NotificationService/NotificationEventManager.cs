/*
 * Weak event manager for the INotify Notification event, so the source does not hold its listeners
 * strongly and subscribed handlers do not keep their owners alive. AddHandler and RemoveHandler
 * record handlers per source. The base class calls StartListening when a source gets its first
 * handler and StopListening when its last is removed. OnNotification forwards each raise to the
 * recorded handlers.
 */
using System;
using System.Windows;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class NotificationEventManager : WeakEventManager {
		/// <summary>
		/// One manager per thread, created lazily on first use, since GetCurrentManager looks up a
		/// thread-scoped table.
		/// </summary>
		private static NotificationEventManager CurrentManager {
			get {
				var lType = typeof(NotificationEventManager);
				var lManager = (NotificationEventManager)GetCurrentManager(lType);

				if (lManager == null) {
					lManager = new NotificationEventManager();
					SetCurrentManager(lType, lManager);
				}

				return lManager;
			}
		}

		public static void AddHandler(INotify pSource, EventHandler<NotificationBaseEventArgs> pHandler) {
			if (pSource == null) throw new ArgumentNullException("pSource");
			if (pHandler == null) throw new ArgumentNullException("pHandler");

			CurrentManager.ProtectedAddHandler(pSource, pHandler);
		}

		public static void RemoveHandler(INotify pSource, EventHandler<NotificationBaseEventArgs> pHandler) {
			if (pSource == null) throw new ArgumentNullException("pSource");
			if (pHandler == null) throw new ArgumentNullException("pHandler");

			CurrentManager.ProtectedRemoveHandler(pSource, pHandler);
		}

		/// <summary>
		/// A typed listener list lets ProtectedAddHandler accept
		/// EventHandler&lt;NotificationBaseEventArgs&gt; delegates.
		/// </summary>
		protected override ListenerList NewListenerList() {
			return new ListenerList<NotificationBaseEventArgs>();
		}

		protected override void StartListening(object pSource) {
			INotify lSource = (INotify)pSource;
			lSource.Notification += OnNotification;
		}

		protected override void StopListening(object pSource) {
			INotify lSource = (INotify)pSource;
			lSource.Notification -= OnNotification;
		}

		private void OnNotification(object pSender, NotificationBaseEventArgs pEventArgs) {
			DeliverEvent(pSender, pEventArgs);
		}
	}
}
