// Stand-in for the maker's framework, Jam.Forms.JamForm: the base form of a program's main window,
// which receives the requests of later instances forwarded by SingleInstance.
using System;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// A main window: brought to the front when a second instance of the program starts
	/// (<see cref="ShowFirstInstance"/>) and told the arguments that instance passes
	/// (<see cref="MessageFromNewInstance"/>); both are raised on the UI thread.
	/// </summary>
	public class JamForm : Form
	{
		#region Construction

		/// <summary>
		/// Creates the form and listens to <see cref="SingleInstance"/>.
		/// </summary>
		public JamForm()
		{
			SingleInstance.ShowRequested += this.OnSingleInstanceShowRequested;
			SingleInstance.MessageReceived += this.OnSingleInstanceMessageReceived;
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when another instance asks this one to show itself.
		/// </summary>
		public event EventHandler ShowFirstInstance;

		/// <summary>
		/// Raised with the text another instance sent (its command line).
		/// </summary>
		public event EventHandler<EventArgs<string>> MessageFromNewInstance;

		#endregion

		#region Single instance

		private void OnSingleInstanceShowRequested(object pSender, EventArgs pArgs)
		{
			this.RunOnUiThread(() =>
			{
				if (this.WindowState == FormWindowState.Minimized)
					this.WindowState = FormWindowState.Normal;
				this.Show();
				this.Activate();
				this.ShowFirstInstance?.Invoke(this, EventArgs.Empty);
			});
		}

		private void OnSingleInstanceMessageReceived(object pSender, EventArgs<string> pArgs)
		{
			this.RunOnUiThread(() => this.MessageFromNewInstance?.Invoke(this, pArgs));
		}

		private void RunOnUiThread(Action pAction)
		{
			if (this.IsDisposed || !this.IsHandleCreated)
				return;
			this.BeginInvoke(pAction);
		}

		/// <inheritdoc/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				SingleInstance.ShowRequested -= this.OnSingleInstanceShowRequested;
				SingleInstance.MessageReceived -= this.OnSingleInstanceMessageReceived;
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
