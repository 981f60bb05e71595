// Stand-in for the maker's framework, Jam.Forms.SplashScreenHelper: a start-up splash window showing
// the progress of the start and what is being done.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// The splash window of the start: it appears with the first progress or information reported
	/// and is closed by <see cref="Close"/>. It runs on the calling (UI) thread.
	/// </summary>
	public static class SplashScreenHelper
	{
		#region Fields

		private static Form s_form;
		private static ProgressBar s_progressBar;
		private static Label s_informationLabel;

		#endregion

		#region Properties

		/// <summary>
		/// The position of the progress bar (clamped to 0..100).
		/// </summary>
		public static int ProgressBarValue
		{
			get { return s_progressBar == null ? 0 : s_progressBar.Value; }
			set
			{
				EnsureShown();
				s_progressBar.Value = Math.Min(Math.Max(value, s_progressBar.Minimum), s_progressBar.Maximum);
				s_form.Refresh();
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Shows <paramref name="pInformation"/> as the current start-up step.
		/// </summary>
		public static void ApplyInformation(string pInformation)
		{
			EnsureShown();
			s_informationLabel.Text = pInformation;
			s_form.Refresh();
		}

		/// <summary>
		/// Closes the splash window after <paramref name="pDelayMilliseconds"/> (0 closes at once).
		/// </summary>
		public static void Close(int pDelayMilliseconds)
		{
			Form lForm = s_form;
			s_form = null;
			s_progressBar = null;
			s_informationLabel = null;
			if (lForm == null)
				return;
			if (pDelayMilliseconds <= 0)
			{
				lForm.Close();
				lForm.Dispose();
				return;
			}
			Timer lTimer = new Timer { Interval = pDelayMilliseconds };
			lTimer.Tick += (pSender, pArgs) =>
			{
				lTimer.Dispose();
				lForm.Close();
				lForm.Dispose();
			};
			lTimer.Start();
		}

		private static void EnsureShown()
		{
			if (s_form != null)
				return;
			s_form = new Form
			{
				FormBorderStyle = FormBorderStyle.FixedSingle,
				ControlBox = false,
				ShowInTaskbar = false,
				StartPosition = FormStartPosition.CenterScreen,
				ClientSize = new Size(400, 90),
				Text = Application.ProductName,
				TopMost = true
			};
			s_informationLabel = new Label { Location = new Point(12, 16), Size = new Size(376, 24) };
			s_progressBar = new ProgressBar { Location = new Point(12, 52), Size = new Size(376, 20), Minimum = 0, Maximum = 100 };
			s_form.Controls.Add(s_informationLabel);
			s_form.Controls.Add(s_progressBar);
			s_form.Show();
		}

		#endregion
	}
}
