// Stand-in for the maker's framework, Jam.Forms.SendErrorReport: reports unhandled exceptions of a
// WinForms program in an error dialog, after a callback that may mark them handled.
using System;
using System.Threading;
using System.Windows.Forms;

namespace Jam.Forms
{
	/// <summary>
	/// Error reporting for unhandled exceptions. Setting <see cref="Callback"/> turns it on: unhandled
	/// exceptions of the UI thread and of the application domain go to the callback and, unless it
	/// sets <see cref="EnhancedUnhandledExceptionEventArgs.Handled"/>, are shown in an error dialog.
	/// </summary>
	public static class SendErrorReport
	{
		#region Fields

		private static readonly log4net.ILog s_log = log4net.LogManager.GetLogger(typeof(SendErrorReport));
		private static Action<EnhancedUnhandledExceptionEventArgs> s_callback;
		private static int s_registered;

		#endregion

		#region Properties

		/// <summary>
		/// Called first for every unhandled exception; may mark it handled.
		/// </summary>
		public static Action<EnhancedUnhandledExceptionEventArgs> Callback
		{
			get { return s_callback; }
			set
			{
				s_callback = value;
				if (Interlocked.Exchange(ref s_registered, 1) == 0)
				{
					Application.ThreadException += (pSender, pArgs) => Report(pArgs.Exception, false);
					AppDomain.CurrentDomain.UnhandledException += (pSender, pArgs) => Report(pArgs.ExceptionObject, pArgs.IsTerminating);
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Reports <paramref name="pException"/>: logs it, asks the <see cref="Callback"/> and shows it
		/// unless the callback handled it.
		/// </summary>
		public static void Report(object pException, bool pIsTerminating)
		{
			EnhancedUnhandledExceptionEventArgs lArgs = new EnhancedUnhandledExceptionEventArgs(pException, pIsTerminating);
			s_callback?.Invoke(lArgs);
			if (lArgs.Handled)
				return;
			s_log.Error("Unhandled exception.", pException as Exception);
			try
			{
				MessageBox.Show(Convert.ToString(pException), Application.ProductName + " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception lException)
			{
				s_log.Error("The error report could not be shown.", lException);
			}
		}

		#endregion
	}
}
