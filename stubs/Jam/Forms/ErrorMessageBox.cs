// Stand-in for the maker's framework, Jam.Forms.ErrorMessageBox: shows an error message to the user.
using System;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// An error message box titled with the product name. Without an interactive user (a service) the
	/// message is logged instead of shown.
	/// </summary>
	public static class ErrorMessageBox
	{
		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(ErrorMessageBox));

		#endregion

		#region Methods

		/// <summary>
		/// Shows <paramref name="pMessage"/> with the error icon and an OK button.
		/// </summary>
		public static DialogResult Show(string pMessage)
		{
			if (!Environment.UserInteractive)
			{
				s_log.Error(pMessage);
				return DialogResult.None;
			}
			return MessageBox.Show(pMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion
	}
}
