// Stand-in for the maker's framework, Jam.Forms.EnhancedUnhandledExceptionEventArgs: an unhandled
// exception handed to the error report callback, which may mark it handled.
using System;

namespace Jam.Forms
{
	/// <summary>
	/// An unhandled exception on its way to the error report; set <see cref="Handled"/> to stop the report.
	/// </summary>
	public class EnhancedUnhandledExceptionEventArgs : EventArgs
	{
		#region Construction

		/// <summary>
		/// Creates the arguments for <paramref name="pExceptionObject"/>.
		/// </summary>
		public EnhancedUnhandledExceptionEventArgs(object pExceptionObject, bool pIsTerminating)
		{
			this.ExceptionObject = pExceptionObject;
			this.IsTerminating = pIsTerminating;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The unhandled exception (an <see cref="Exception"/> in practice).
		/// </summary>
		public object ExceptionObject { get; }

		/// <summary>
		/// Whether the runtime is terminating because of it.
		/// </summary>
		public bool IsTerminating { get; }

		/// <summary>
		/// Set by a handler that dealt with the exception; no error report is shown then.
		/// </summary>
		public bool Handled { get; set; }

		#endregion
	}
}
