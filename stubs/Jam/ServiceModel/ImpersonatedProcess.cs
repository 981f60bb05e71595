// Stand-in for the maker's framework, Jam.ServiceModel.ImpersonatedProcess: starts a helper program
// under another account. On Windows the account logs on with its password (Process.Start with
// UserName/Password); elsewhere a process can not take another account without privileges, so the
// helper runs under the current account and a warning is logged.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using Jam.Diagnostics.Logging;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Starts processes under another account.
	/// </summary>
	public static class ImpersonatedProcess
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ImpersonatedProcess));

		/// <summary>
		/// Starts <paramref name="pInfo"/>'s program with an interactive logon (see <see cref="CreateProcess(ImpersonationInfo, LogonType)"/>).
		/// </summary>
		public static Process CreateProcess(ImpersonationInfo pInfo)
		{
			return CreateProcess(pInfo, LogonType.Interactive);
		}

		/// <summary>
		/// Starts <paramref name="pInfo"/>'s program under its account; <see cref="LogonType.Batch"/> does not load the
		/// account's profile.
		/// </summary>
		/// <exception cref="ImpersonationException">The account could not log on or the program could not start.</exception>
		public static Process CreateProcess(ImpersonationInfo pInfo, LogonType pLogonType)
		{
			var lStartInfo = new ProcessStartInfo(pInfo.Application, pInfo.Commandline ?? string.Empty)
			{
				UseShellExecute = false,
				CreateNoWindow = true,
				WorkingDirectory = string.IsNullOrEmpty(pInfo.WorkingDirectory)
					? Path.GetDirectoryName(Path.GetFullPath(pInfo.Application))
					: pInfo.WorkingDirectory
			};
			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				lStartInfo.Domain = pInfo.Domain;
				lStartInfo.UserName = pInfo.UserName;
				lStartInfo.Password = pInfo.SecurePassword;
				lStartInfo.LoadUserProfile = pLogonType == LogonType.Interactive;
			}
			else
			{
				cLogger.WarnFormat("{0} runs under the current account, not as {1}\\{2}: this system can not start a process under another account.",
					pInfo.Application, pInfo.Domain, pInfo.UserName);
				if (pInfo.Application.EndsWith(".exe", StringComparison.OrdinalIgnoreCase))
				{
					lStartInfo.FileName = "mono";
					lStartInfo.Arguments = "\"" + pInfo.Application + "\" " + (pInfo.Commandline ?? string.Empty);
				}
			}
			try
			{
				return Process.Start(lStartInfo);
			}
			catch (Win32Exception lException)
			{
				throw new ImpersonationException("Could not start " + pInfo.Application + " as " + pInfo.Domain + "\\" + pInfo.UserName + ".", lException);
			}
		}
	}
}
