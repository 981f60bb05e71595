// Stand-in for the maker's framework, Jam.Diagnostics.Logging.ErrorReport: keeps the errors of the
// program where its error report finds them (HKCU\Software\<company>\<product>\Errors; under Mono its
// emulated registry), and reports unhandled exceptions there.
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Jam.Diagnostics.Logging
{
	/// <summary>
	/// The error report of the program.
	/// </summary>
	public static class ErrorReport
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ErrorReport));

		private static Func<object> sCreateReportWindow;
		private static string sMailAddress;
		private static bool sHandlersRegistered;

		/// <summary>
		/// Records the error <paramref name="pMessage"/>.
		/// </summary>
		public static void WriteErrorToRegistry(string pMessage)
		{
			WriteErrorToRegistry(pMessage, null);
		}

		/// <summary>
		/// Records the error <paramref name="pMessage"/> with the exception <paramref name="pException"/> (may be null)
		/// under the time it happened.
		/// </summary>
		public static void WriteErrorToRegistry(string pMessage, Exception pException)
		{
			string lText = pException == null ? pMessage : pMessage + Environment.NewLine + pException;
			try
			{
				using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(ErrorsKeyPath))
				{
					if (lKey != null)
						lKey.SetValue(DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fffffff", CultureInfo.InvariantCulture), lText ?? string.Empty);
				}
			}
			catch (Exception lException) when (lException is UnauthorizedAccessException || lException is System.Security.SecurityException || lException is System.IO.IOException)
			{
				cLogger.Error("The error could not be recorded: " + lText, lException);
			}
		}

		/// <summary>
		/// Sets up error reporting for the product <paramref name="pCoreObject"/>; <paramref name="pCreateReportWindow"/>
		/// makes the window that shows a report.
		/// </summary>
		public static void InitErrorReporting(JamCoreObject pCoreObject, Func<object> pCreateReportWindow)
		{
			sCreateReportWindow = pCreateReportWindow;
		}

		/// <summary>
		/// Records every unhandled exception of the application domain; reports go to <paramref name="pMailAddress"/>.
		/// </summary>
		public static void RegisterExceptionHandlers(string pMailAddress)
		{
			sMailAddress = pMailAddress;
			if (sHandlersRegistered)
				return;
			sHandlersRegistered = true;
			AppDomain.CurrentDomain.UnhandledException += (s, e) =>
			{
				var lException = e.ExceptionObject as Exception;
				cLogger.Fatal("Unhandled exception.", lException);
				WriteErrorToRegistry("Unhandled exception.", lException);
			};
		}

		private static string ErrorsKeyPath
		{
			get { return @"Software\" + JamUtilsCore.CoreObject.Company + @"\" + JamUtilsCore.CoreObject.Product + @"\Errors"; }
		}
	}
}
