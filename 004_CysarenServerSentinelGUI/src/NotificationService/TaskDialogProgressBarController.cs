/*
 * Adapts a task dialog and its progress bar to IProgressController, passing Description,
 * IsIndeterminate, Maximum and Value straight through to the bar.
 */
using Cysaren.UI.TaskDialogs;

namespace Cysaren.ServerSentinel.GUI.NotificationService {
	public class TaskDialogProgressBarController : IProgressController {
		private readonly TaskDialogProgressBar mProgressBar;
		private readonly TaskDialog mTaskDialog;
		public string Description {
			get { return mProgressBar.Description; }
			set { mProgressBar.Description = value; }
		}

		public bool IsCompleted { get; private set; }

		public bool IsIndeterminate {
			get { return mProgressBar.IsIndeterminate; }
			set { mProgressBar.IsIndeterminate = value; }
		}

		public double Maximum {
			get { return mProgressBar.Maximum; }
			set { mProgressBar.Maximum = value; }
		}

		public double Value {
			get { return mProgressBar.Value; }
			set { mProgressBar.Value = value; }
		}

		public void Complete() {
			// The cancel action is cleared before Close, so a close triggered by completion
			// carries no cancel callback; IsCompleted turns true only after Close returns without
			// throwing.
			mTaskDialog.CancelAction = null;
			mTaskDialog.Close();
			IsCompleted = true;
		}

		public TaskDialogProgressBarController(TaskDialogProgressBar pProgressBar, TaskDialog pTaskDialog) {
			mProgressBar = pProgressBar;
			mTaskDialog = pTaskDialog;
		}
	}
}
