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

		void Debug(object pMessage);
		void Debug(object pMessage, Exception pException);
		void DebugFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Info

		void Info(object pMessage);
		void Info(object pMessage, Exception pException);
		void InfoFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Warn

		void Warn(object pMessage);
		void Warn(object pMessage, Exception pException);
		void WarnFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Error

		void Error(object pMessage);
		void Error(object pMessage, Exception pException);
		void ErrorFormat(string pFormat, params object[] pArgs);

		#endregion

		#region Fatal

		void Fatal(object pMessage);
		void Fatal(object pMessage, Exception pException);
		void FatalFormat(string pFormat, params object[] pArgs);

		#endregion
	}
}
