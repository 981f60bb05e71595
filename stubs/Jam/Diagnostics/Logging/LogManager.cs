// Stand-in for the maker's framework, Jam.Diagnostics.Logging.LogManager: hands out loggers over log4net.
using System;
using System.Globalization;

namespace Jam.Diagnostics.Logging
{
	/// <summary>
	/// Hands out the loggers; each wraps the log4net logger of the same name.
	/// </summary>
	public static class LogManager
	{
		#region GetLogger

		/// <summary>
		/// Returns the logger named after <paramref name="pType"/>.
		/// </summary>
		public static ILog GetLogger(Type pType)
		{
			return new Log4NetLog(log4net.LogManager.GetLogger(pType));
		}

		/// <summary>
		/// Returns the logger named after <typeparamref name="T"/>.
		/// </summary>
		public static ILog GetLogger<T>()
		{
			return GetLogger(typeof(T));
		}

		#endregion

		#region Log4NetLog

		/// <summary>
		/// <see cref="ILog"/> over a log4net logger.
		/// </summary>
		private sealed class Log4NetLog : ILog
		{
			private readonly log4net.ILog mLog;

			internal Log4NetLog(log4net.ILog pLog)
			{
				mLog = pLog;
			}

			public bool DebugEnabled { get { return mLog.IsDebugEnabled; } }

			public void Debug(object pMessage) { mLog.Debug(pMessage); }
			public void Debug(object pMessage, Exception pException) { mLog.Debug(pMessage, pException); }
			public void DebugFormat(string pFormat, params object[] pArgs) { mLog.DebugFormat(pFormat, pArgs); }

			public void Info(object pMessage) { mLog.Info(pMessage); }
			public void Info(object pMessage, Exception pException) { mLog.Info(pMessage, pException); }
			public void InfoFormat(string pFormat, params object[] pArgs) { mLog.InfoFormat(pFormat, pArgs); }

			public void Warn(object pMessage) { mLog.Warn(pMessage); }
			public void Warn(object pMessage, Exception pException) { mLog.Warn(pMessage, pException); }
			public void WarnFormat(string pFormat, params object[] pArgs) { mLog.WarnFormat(pFormat, pArgs); }

			public void Error(object pMessage) { mLog.Error(pMessage); }
			public void Error(object pMessage, Exception pException) { mLog.Error(pMessage, pException); }
			public void ErrorFormat(string pFormat, params object[] pArgs) { mLog.ErrorFormat(pFormat, pArgs); }
			public void ErrorFormat(Exception pException, string pFormat, params object[] pArgs) { mLog.Error(new log4net.Util.SystemStringFormat(CultureInfo.InvariantCulture, pFormat, pArgs), pException); }

			public void Fatal(object pMessage) { mLog.Fatal(pMessage); }
			public void Fatal(object pMessage, Exception pException) { mLog.Fatal(pMessage, pException); }
			public void FatalFormat(string pFormat, params object[] pArgs) { mLog.FatalFormat(pFormat, pArgs); }
		}

		#endregion
	}
}
