// Stand-in for the maker's framework, Jam.Diagnostics.Logging.ILog: a logger whose calls hand on to log4net.
using System;

namespace Jam.Diagnostics.Logging
{
	/// <summary>
	/// A named logger. Messages go to the log4net logger of the same name.
	/// </summary>
	public interface ILog
	{
		#region Levels

		/// <summary>
		/// Whether debug messages are written.
		/// </summary>
		bool DebugEnabled { get; }

		#endregion

		#region Debug

		/// <summary>
		/// Writes <paramref name="pMessage"/> at the Debug level.
		/// </summary>
		void Debug(object pMessage);

		/// <summary>
		/// Writes <paramref name="pMessage"/> and <paramref name="pException"/> at the Debug level.
		/// </summary>
		void Debug(object pMessage, Exception pException);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> at the Debug level.
		/// </summary>
		void DebugFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Info

		/// <summary>
		/// Writes <paramref name="pMessage"/> at the Info level.
		/// </summary>
		void Info(object pMessage);

		/// <summary>
		/// Writes <paramref name="pMessage"/> and <paramref name="pException"/> at the Info level.
		/// </summary>
		void Info(object pMessage, Exception pException);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> at the Info level.
		/// </summary>
		void InfoFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Warn

		/// <summary>
		/// Writes <paramref name="pMessage"/> at the Warn level.
		/// </summary>
		void Warn(object pMessage);

		/// <summary>
		/// Writes <paramref name="pMessage"/> and <paramref name="pException"/> at the Warn level.
		/// </summary>
		void Warn(object pMessage, Exception pException);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> at the Warn level.
		/// </summary>
		void WarnFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Error

		/// <summary>
		/// Writes <paramref name="pMessage"/> at the Error level.
		/// </summary>
		void Error(object pMessage);

		/// <summary>
		/// Writes <paramref name="pMessage"/> and <paramref name="pException"/> at the Error level.
		/// </summary>
		void Error(object pMessage, Exception pException);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> at the Error level.
		/// </summary>
		void ErrorFormat(string pFormat, params object[] pArgs);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> and <paramref name="pException"/> at the Error level.
		/// </summary>
		void ErrorFormat(Exception pException, string pFormat, params object[] pArgs);

		#endregion

		#region Fatal

		/// <summary>
		/// Writes <paramref name="pMessage"/> at the Fatal level.
		/// </summary>
		void Fatal(object pMessage);

		/// <summary>
		/// Writes <paramref name="pMessage"/> and <paramref name="pException"/> at the Fatal level.
		/// </summary>
		void Fatal(object pMessage, Exception pException);

		/// <summary>
		/// Writes <paramref name="pFormat"/> filled with <paramref name="pArgs"/> at the Fatal level.
		/// </summary>
		void FatalFormat(string pFormat, params object[] pArgs);

		#endregion
	}
}
