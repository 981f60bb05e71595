/*
 * Attaches to a WPF element and listens, through weak subscriptions, to the Notification event of
 * its DataContext, turning each payload into a dialog through replaceable static services.
 * OnAttached and DataContextChanged move the subscription from one view model to the next, and a
 * non-null DataContext without INotify throws. The static constructor sets all four services to
 * TaskDialogWindowService instances; assigning a static property swaps that service for every
 * behavior at once. OnNotification dispatches on the exact runtime type, so subclasses of the
 * known payloads fall through unhandled.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class NotificationBehavior : Behavior<FrameworkElement> {
		private static IConfirmationService mConfirmationService;
		private static ICustomActionsService mCustomActionsService;
		private static INotificationService mNotificationService;
		private static IProgressService mProgressService;

		public static IConfirmationService ConfirmationService {
			get { return mConfirmationService; }
			set { mConfirmationService = value; }
		}

		public static ICustomActionsService CustomActionsService {
			get { return mCustomActionsService; }
			set { mCustomActionsService = value; }
		}

		public static INotificationService NotificationService {
			get { return mNotificationService; }
			set { mNotificationService = value; }
		}

		public static IProgressService ProgressService {
			get { return mProgressService; }
			set { mProgressService = value; }
		}

		/// <summary>
		/// Subscribes to later DataContext changes first, then hooks the current context if there
		/// is one; a null context waits for the change handler instead.
		/// </summary>
		protected override void OnAttached() {
			AssociatedObject.DataContextChanged += AssociatedObjectOnDataContextChanged;
			if (AssociatedObject.DataContext != null) {
				var lNotify = AssociatedObject.DataContext as INotify;
				if (lNotify == null) {
					throw new InvalidOperationException("DataContext does not implement INotify");
				}
				NotificationEventManager.AddHandler(lNotify, OnNotification);
			}
			base.OnAttached();
		}

		/// <summary>
		/// The old context is unhooked before the new one is checked, so a failing new context
		/// leaves no stale handler behind.
		/// </summary>
		private static void AssociatedObjectOnDataContextChanged(object pSender, DependencyPropertyChangedEventArgs pDependencyPropertyChangedEventArgs) {
			var lOldNotify = pDependencyPropertyChangedEventArgs.OldValue as INotify;
			if (lOldNotify != null) {
				NotificationEventManager.RemoveHandler(lOldNotify, OnNotification);
			}
			if (pDependencyPropertyChangedEventArgs.NewValue == null) {
				return;
			}
			var lNewNotify = pDependencyPropertyChangedEventArgs.NewValue as INotify;
			if (lNewNotify == null) {
				throw new InvalidOperationException("DataContext does not implement INotify");
			}
			NotificationEventManager.AddHandler(lNewNotify, OnNotification);
		}

		static NotificationBehavior() {
			mConfirmationService = new TaskDialogWindowService();
			mNotificationService = new TaskDialogWindowService();
			mCustomActionsService = new TaskDialogWindowService();
			mProgressService = new TaskDialogWindowService();
		}

		protected override void OnDetaching() {
			AssociatedObject.DataContextChanged -= AssociatedObjectOnDataContextChanged;

			var lNotification = AssociatedObject.DataContext as INotify;
			if (lNotification != null) {
				NotificationEventManager.RemoveHandler(lNotification, OnNotification);
			}
			base.OnDetaching();
		}

		private static void OnNotification(object pSender, NotificationBaseEventArgs pEventArgs) {
			if (pEventArgs.GetType() == typeof(NotificationEventArgs)) {
				var lArgs = (NotificationEventArgs)pEventArgs;
				NotificationService.Show(lArgs.Caption, lArgs.Message, lArgs.Type);
				return;
			}
			if (pEventArgs.GetType() == typeof(ConfirmationEventArgs)) {
				var lArgs = (ConfirmationEventArgs)pEventArgs;
				// Writes the answer into the args, where the code that raised the event can read
				// it back.
				lArgs.Result = ConfirmationService.Request(lArgs.Caption, lArgs.Message, lArgs.Type, lArgs.CanCancel);
				return;
			}
			if (pEventArgs.GetType() == typeof(CustomActionsEventArgs)) {
				var lArgs = (CustomActionsEventArgs)pEventArgs;
				CustomActionsService.Show(lArgs.Caption, lArgs.Message, lArgs.Type, lArgs.Actions);
				return;
			}
			if (pEventArgs.GetType() == typeof(ProgressEventArgs)) {
				var lArgs = (ProgressEventArgs)pEventArgs;
				IProgressController lController = ProgressService.Initialize(lArgs.Header, lArgs.Description, lArgs.Maximum, lArgs.Delay, lArgs.CancelAction);
				// Forwards later Value, Description and Maximum changes to the dialog's
				// controller; Hint changes are not forwarded, and these handlers stay attached to
				// the args.
				lArgs.PropertyChanged += (s, ev) => {
					if (ev.PropertyName.Equals(lArgs.GetPropertyName(x => x.Value))) {
						lController.Value = lArgs.Value;
					} else if (ev.PropertyName.Equals(lArgs.GetPropertyName(x => x.Description))) {
						lController.Description = lArgs.Description;
					} else if (ev.PropertyName.Equals(lArgs.GetPropertyName(x => x.Maximum))) {
						lController.Maximum = lArgs.Maximum;
					}
				};
				// Calling Complete on the args closes the progress dialog through its controller.
				lArgs.Completed += (s, ev) => lController.Complete();
			}
		}
	}
}
