using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Cysaren.UI.TaskDialogs;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	/// <summary>
	/// Shows the notifications of the view models as task dialogs (Cysaren.UI.TaskDialogs) owned by the main
	/// window: messages, confirmations, a choice of custom actions and progress. Calls may come from any thread;
	/// the dialogs are shown on the UI thread.
	/// </summary>
	public class TaskDialogWindowService : IConfirmationService, INotificationService, ICustomActionsService, IProgressService {
		#region INotificationService

		public void Show(string pCaption, string pMessage, NotificationType pType) {
			Invoke(() => CreateDialog(pCaption, pMessage, pType, TaskDialogButtons.Ok).ShowDialog());
		}

		#endregion INotificationService

		#region IConfirmationService

		/// <summary>
		/// True for Yes, false for No, null when cancelled (only offered with <paramref name="pCanCancel"/>).
		/// </summary>
		public bool? Request(string pCaption, string pMessage, NotificationType pType, bool pCanCancel = false) {
			var buttons = TaskDialogButtons.Yes | TaskDialogButtons.No;
			if (pCanCancel) {
				buttons |= TaskDialogButtons.Cancel;
			}
			return Invoke(() => CreateDialog(pCaption, pMessage, pType, buttons).ShowDialog());
		}

		#endregion IConfirmationService

		#region ICustomActionsService

		/// <summary>
		/// Offers each action as a command of the dialog; choosing one closes the dialog and runs it.
		/// </summary>
		public void Show(string pCaption, string pMessage, NotificationType pType, IEnumerable<CustomAction> pActions) {
			Invoke(() => {
				var dialog = CreateDialog(pCaption, pMessage, pType, TaskDialogButtons.Cancel);
				foreach (var customAction in pActions) {
					var action = customAction.Action;
					dialog.Content.Add(new TaskDialogCommand(customAction.Caption, customAction.Description, () => {
						dialog.Close();
						action?.Invoke();
					}));
				}
				return dialog.ShowDialog();
			});
		}

		#endregion ICustomActionsService

		#region IProgressService

		/// <summary>
		/// A progress dialog that appears only when the work still runs after <paramref name="pDelay"/> milliseconds,
		/// so short work shows no dialog. With a cancel action the dialog offers Cancel.
		/// </summary>
		public IProgressController Initialize(string pHeader, string pDescription, double pMaximum, int pDelay, Action pCancelAction = null) {
			return Invoke(() => {
				var progressBar = new TaskDialogProgressBar {
					Description = pDescription,
					Maximum = pMaximum,
					IsIndeterminate = pMaximum <= 0
				};
				var dialog = CreateDialog(pHeader, null, NotificationType.None, pCancelAction != null ? TaskDialogButtons.Cancel : TaskDialogButtons.None);
				dialog.CancelAction = pCancelAction;
				dialog.Content.Add(progressBar);

				var controller = new TaskDialogProgressBarController(progressBar, dialog);
				if (pDelay <= 0) {
					dialog.Show();
				} else {
					var timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(pDelay) };
					timer.Tick += (pSender, pArgs) => {
						timer.Stop();
						if (!controller.IsCompleted) {
							dialog.Show();
						}
					};
					timer.Start();
				}
				return (IProgressController)controller;
			});
		}

		#endregion IProgressService

		#region Helpers

		private static TaskDialog CreateDialog(string pCaption, string pMessage, NotificationType pType, TaskDialogButtons pButtons) {
			return new TaskDialog {
				Header = pCaption,
				Message = pMessage,
				Buttons = pButtons,
				Icon = ToIcon(pType),
				Owner = Application.Current?.MainWindow
			};
		}

		private static TaskDialogIcon ToIcon(NotificationType pType) {
			switch (pType) {
				case NotificationType.Error:
					return TaskDialogIcon.Error;
				case NotificationType.Question:
					return TaskDialogIcon.Question;
				case NotificationType.Warning:
					return TaskDialogIcon.Warning;
				case NotificationType.Information:
					return TaskDialogIcon.Information;
				default:
					return TaskDialogIcon.None;
			}
		}

		private static T Invoke<T>(Func<T> pFunc) {
			var dispatcher = Application.Current?.Dispatcher;
			if (dispatcher == null || dispatcher.CheckAccess()) {
				return pFunc();
			}
			return dispatcher.Invoke(pFunc);
		}

		#endregion Helpers
	}
}
