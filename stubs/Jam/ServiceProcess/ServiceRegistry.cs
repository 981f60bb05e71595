// Stand-in for the Windows service manager: a service is registered by name as a file
// <name>.service in the folder given by JAM_SERVICES_DIR (default: ~/.config/Jam/Services) whose
// first line holds the path of its exe (further lines: key=value settings such as the start mode
// and the account); it runs under mono-service with the lock file <name>.lock holding its pid.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;

namespace Jam.ServiceProcess
{
	/// <summary>
	/// The registered services and their processes.
	/// </summary>
	internal static class ServiceRegistry
	{
		/// <summary>
		/// The folder that holds the registrations and the lock files.
		/// </summary>
		internal static string Folder
		{
			get
			{
				string lFolder = Environment.GetEnvironmentVariable("JAM_SERVICES_DIR");
				if (string.IsNullOrEmpty(lFolder))
					lFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Jam", "Services");
				Directory.CreateDirectory(lFolder);
				return lFolder;
			}
		}

		private static string RegistrationFile(string pServiceName) { return Path.Combine(Folder, pServiceName + ".service"); }

		private static string LockFile(string pServiceName) { return Path.Combine(Folder, pServiceName + ".lock"); }

		internal static bool IsRegistered(string pServiceName)
		{
			return !string.IsNullOrEmpty(pServiceName) && File.Exists(RegistrationFile(pServiceName));
		}

		/// <summary>
		/// Returns the pid of the running service, or 0 when it does not run.
		/// </summary>
		internal static int GetRunningProcessId(string pServiceName)
		{
			int lPid;
			string lLockFile = LockFile(pServiceName);
			if (!File.Exists(lLockFile))
				return 0;
			string lText;
			using (var lStream = new FileStream(lLockFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			using (var lReader = new StreamReader(lStream))
				lText = lReader.ReadToEnd().Trim();
			return int.TryParse(lText, out lPid) && IsRunning(lPid) ? lPid : 0;
		}

		private static bool IsRunning(int pPid)
		{
			try
			{
				using (Process lProcess = Process.GetProcessById(pPid))
					return !lProcess.HasExited;
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		#region Registration

		/// <summary>
		/// Registers <paramref name="pExe"/> as the service <paramref name="pServiceName"/> with the
		/// start mode <paramref name="pStartMode"/> and the account <paramref name="pAccount"/> (may be empty).
		/// </summary>
		internal static void Register(string pServiceName, string pExe, ServiceStartMode pStartMode, string pAccount)
		{
			if (string.IsNullOrEmpty(pServiceName))
				throw new ArgumentException("A service needs a name.", nameof(pServiceName));
			var lLines = new List<string> { Path.GetFullPath(pExe), StartModeKey + "=" + pStartMode };
			if (!string.IsNullOrEmpty(pAccount))
				lLines.Add(AccountKey + "=" + pAccount);
			File.WriteAllLines(RegistrationFile(pServiceName), lLines);
		}

		/// <summary>
		/// Removes the registration of the service <paramref name="pServiceName"/>.
		/// </summary>
		internal static void Unregister(string pServiceName)
		{
			File.Delete(RegistrationFile(pServiceName));
		}

		/// <summary>
		/// Returns the start mode recorded for the service; Automatic when none is recorded.
		/// </summary>
		internal static ServiceStartMode GetStartMode(string pServiceName)
		{
			ServiceStartMode lMode;
			string lValue = ReadSetting(pServiceName, StartModeKey);
			return lValue != null && Enum.TryParse(lValue, true, out lMode) ? lMode : ServiceStartMode.Automatic;
		}

		private const string StartModeKey = "StartMode";

		private const string AccountKey = "Account";

		private static string ReadSetting(string pServiceName, string pKey)
		{
			string lPrefix = pKey + "=";
			return File.ReadAllLines(RegistrationFile(pServiceName)).Skip(1)
				.Where(l => l.StartsWith(lPrefix, StringComparison.OrdinalIgnoreCase))
				.Select(l => l.Substring(lPrefix.Length).Trim())
				.FirstOrDefault();
		}

		#endregion

		/// <summary>
		/// Starts the registered exe under mono-service.
		/// </summary>
		internal static void Start(string pServiceName)
		{
			string lExe = File.ReadAllLines(RegistrationFile(pServiceName)).First().Trim();
			var lStartInfo = new ProcessStartInfo("mono-service",
				"-l:\"" + LockFile(pServiceName) + "\" -n:\"" + pServiceName + "\" -d:\"" + Path.GetDirectoryName(Path.GetFullPath(lExe)) + "\" \"" + lExe + "\"")
			{
				UseShellExecute = false
			};
			using (Process.Start(lStartInfo)) { }
		}

		/// <summary>
		/// Ends the service process with SIGTERM, on which mono-service stops the service, and waits up to
		/// 30 seconds until the process has ended (mono-service removes the lock file before that).
		/// </summary>
		internal static void Stop(string pServiceName)
		{
			int lPid = GetRunningProcessId(pServiceName);
			if (lPid > 0)
				using (Process lKill = Process.Start(new ProcessStartInfo("kill", lPid.ToString()) { UseShellExecute = false }))
					lKill.WaitForExit();
			for (int i = 0; lPid > 0 && i < 300 && IsRunning(lPid); i++)
				Thread.Sleep(100);
		}
	}
}
