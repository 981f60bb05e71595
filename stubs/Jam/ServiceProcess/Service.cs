// Stand-in for the maker's framework, Jam.ServiceProcess.Service, over a stand-in for the Windows
// service manager: a service is an exe run under mono-service, registered by name in a folder
// (ServiceRegistry), whose lock file holds the pid of the running service.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;

namespace Jam.ServiceProcess
{
	/// <summary>
	/// Queries and controls services through the service manager stand-in.
	/// </summary>
	public static class Service
	{
		/// <summary>
		/// How long a start or stop is waited for.
		/// </summary>
		private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(30);

		#region Status

		/// <summary>
		/// Returns the status of the service <paramref name="pServiceName"/> on <paramref name="pMachineName"/>.
		/// </summary>
		/// <exception cref="InvalidOperationException">The service is not installed.</exception>
		public static ServiceControllerStatus GetServiceStatus(string pServiceName, string pMachineName)
		{
			if (!ServiceRegistry.IsRegistered(pServiceName))
				throw new InvalidOperationException("Service " + pServiceName + " was not found on computer '" + pMachineName + "'.");
			return ServiceRegistry.GetRunningProcessId(pServiceName) > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
		}

		/// <summary>
		/// Returns whether the service <paramref name="pServiceName"/> is installed.
		/// </summary>
		public static bool IsServiceInstalled(string pServiceName)
		{
			return ServiceRegistry.IsRegistered(pServiceName);
		}

		/// <summary>
		/// Returns the start mode of the service <paramref name="pServiceName"/> on <paramref name="pMachineName"/>.
		/// </summary>
		/// <exception cref="InvalidOperationException">The service is not installed.</exception>
		public static ServiceStartMode GetServiceStartTyp(string pServiceName, string pMachineName)
		{
			CheckInstalled(pServiceName, pMachineName);
			return ServiceRegistry.GetStartMode(pServiceName);
		}

		#endregion

		#region Control

		/// <summary>
		/// Brings the service <paramref name="pServiceName"/> into the status <paramref name="pStatus"/>
		/// (Running starts it, Stopped stops it) and waits up to 30 seconds for that status.
		/// </summary>
		public static void ActOnService(string pServiceName, ServiceControllerStatus pStatus)
		{
			ServiceControllerStatus lCurrent = GetServiceStatus(pServiceName, ".");
			if (lCurrent == pStatus)
				return;
			switch (pStatus)
			{
				case ServiceControllerStatus.Running:
					ServiceRegistry.Start(pServiceName);
					break;
				case ServiceControllerStatus.Stopped:
					ServiceRegistry.Stop(pServiceName);
					break;
				default:
					throw new NotSupportedException("Status " + pStatus + " can not be requested.");
			}
			for (int i = 0; i < 300 && GetServiceStatus(pServiceName, ".") != pStatus; i++)
				Thread.Sleep(100);
		}

		/// <summary>
		/// Starts the service <paramref name="pServiceName"/> on <paramref name="pMachineName"/> and waits
		/// until it runs.
		/// </summary>
		/// <exception cref="InvalidOperationException">The service is not installed, is disabled or did not start.</exception>
		public static void SimpleStartService(string pServiceName, string pMachineName)
		{
			StartService(pServiceName, pMachineName, DefaultTimeout);
		}

		/// <summary>
		/// Stops the service <paramref name="pServiceName"/> on <paramref name="pMachineName"/> and waits
		/// until it has stopped.
		/// </summary>
		/// <exception cref="InvalidOperationException">The service is not installed or did not stop.</exception>
		public static void SimpleStopService(string pServiceName, string pMachineName)
		{
			StopService(pServiceName, pMachineName, DefaultTimeout);
		}

		/// <summary>
		/// Starts the service and waits up to <paramref name="pTimeout"/> until it runs.
		/// </summary>
		internal static void StartService(string pServiceName, string pMachineName, TimeSpan pTimeout)
		{
			CheckInstalled(pServiceName, pMachineName);
			if (ServiceRegistry.GetStartMode(pServiceName) == ServiceStartMode.Disabled)
				throw new InvalidOperationException("Service " + pServiceName + " is disabled and can not be started.");
			if (ServiceRegistry.GetRunningProcessId(pServiceName) == 0)
				ServiceRegistry.Start(pServiceName);
			if (!WaitForStatus(pServiceName, ServiceControllerStatus.Running, pTimeout))
				throw new InvalidOperationException("Service " + pServiceName + " did not start within " + pTimeout + ".");
		}

		/// <summary>
		/// Stops the service and waits up to <paramref name="pTimeout"/> until it has stopped.
		/// </summary>
		internal static void StopService(string pServiceName, string pMachineName, TimeSpan pTimeout)
		{
			CheckInstalled(pServiceName, pMachineName);
			ServiceRegistry.Stop(pServiceName);
			if (!WaitForStatus(pServiceName, ServiceControllerStatus.Stopped, pTimeout))
				throw new InvalidOperationException("Service " + pServiceName + " did not stop within " + pTimeout + ".");
		}

		private static bool WaitForStatus(string pServiceName, ServiceControllerStatus pStatus, TimeSpan pTimeout)
		{
			Stopwatch lWatch = Stopwatch.StartNew();
			while (GetServiceStatus(pServiceName, ".") != pStatus)
			{
				if (lWatch.Elapsed >= pTimeout)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}

		/// <summary>
		/// Throws when the service is not installed on <paramref name="pMachineName"/>; the stand-in
		/// service manager knows only the services of this computer.
		/// </summary>
		private static void CheckInstalled(string pServiceName, string pMachineName)
		{
			if (!IsLocalMachine(pMachineName))
				throw new InvalidOperationException("Cannot open Service Control Manager on computer '" + pMachineName + "'.");
			if (!ServiceRegistry.IsRegistered(pServiceName))
				throw new InvalidOperationException("Service " + pServiceName + " was not found on computer '" + pMachineName + "'.");
		}

		private static bool IsLocalMachine(string pMachineName)
		{
			return string.IsNullOrEmpty(pMachineName) || pMachineName == "." ||
				string.Equals(pMachineName, "localhost", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(pMachineName, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
		}

		#endregion

		#region Service exe parameters

		/// <summary>
		/// Handles the switches the service exe was started with: <c>-install</c> / <c>/install</c>
		/// registers the exe as service (account from <c>-username X</c> or <c>/username=X</c>; <c>/silent</c>
		/// writes nothing to the console), <c>-uninstall</c> / <c>/uninstall</c> stops and removes it,
		/// <c>-start</c> / <c>/start</c> starts the installed service. The service name is the one the exe's
		/// ServiceInstaller, or else its ServiceBase, uses.
		/// </summary>
		/// <returns><see cref="ServiceInstallResult.StartService"/> when no switch was given, so that the
		/// caller runs the service; otherwise whether the work was done.</returns>
		public static ServiceInstallResult HandleServiceExeParams()
		{
			Dictionary<string, string> lSwitches = ParseSwitches(Environment.GetCommandLineArgs().Skip(1).ToArray());
			bool lSilent = lSwitches.ContainsKey("silent");
			string lServiceName = null;
			try
			{
				if (lSwitches.ContainsKey("install"))
				{
					string lUser;
					lSwitches.TryGetValue("username", out lUser);
					if (string.Equals(lUser, ServiceAccount.LocalSystem.ToString(), StringComparison.OrdinalIgnoreCase))
						lUser = null;
					lServiceName = GetOwnServiceName();
					ServiceRegistry.Register(lServiceName, Assembly.GetEntryAssembly().Location, ServiceStartMode.Automatic, lUser);
					Report(lSilent, "Service " + lServiceName + " has been installed.");
					return ServiceInstallResult.DoNotStart;
				}
				if (lSwitches.ContainsKey("uninstall"))
				{
					lServiceName = GetOwnServiceName();
					if (ServiceRegistry.IsRegistered(lServiceName))
					{
						ServiceRegistry.Stop(lServiceName);
						ServiceRegistry.Unregister(lServiceName);
					}
					Report(lSilent, "Service " + lServiceName + " has been uninstalled.");
					return ServiceInstallResult.DoNotStart;
				}
			}
			catch (Exception lException)
			{
				Report(lSilent, "Service " + lServiceName + " could not be installed or uninstalled: " + lException.Message);
				return ServiceInstallResult.ErrorInstallService;
			}
			if (lSwitches.ContainsKey("start"))
			{
				try
				{
					lServiceName = GetOwnServiceName();
					StartService(lServiceName, ".", DefaultTimeout);
					return ServiceInstallResult.DoNotStart;
				}
				catch (Exception lException)
				{
					Report(lSilent, "Service " + lServiceName + " could not be started: " + lException.Message);
					return ServiceInstallResult.ErrorStart;
				}
			}
			return ServiceInstallResult.StartService;
		}

		/// <summary>
		/// Reads <c>-name</c>, <c>-name value</c>, <c>/name</c>, <c>/name=value</c> and <c>/name:value</c>
		/// switches; names are compared without case.
		/// </summary>
		private static Dictionary<string, string> ParseSwitches(string[] pArgs)
		{
			var lSwitches = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < pArgs.Length; i++)
			{
				string lArg = pArgs[i];
				if (lArg.Length < 2 || (lArg[0] != '-' && lArg[0] != '/'))
					continue;
				string lName = lArg.Substring(1);
				string lValue = null;
				int lSeparator = lName.IndexOfAny(new[] { '=', ':' });
				if (lSeparator > 0)
				{
					lValue = lName.Substring(lSeparator + 1);
					lName = lName.Substring(0, lSeparator);
				}
				else if (lArg[0] == '-' && i + 1 < pArgs.Length && !pArgs[i + 1].StartsWith("-", StringComparison.Ordinal) && !pArgs[i + 1].StartsWith("/", StringComparison.Ordinal))
				{
					lValue = pArgs[++i];
				}
				lSwitches[lName] = lValue;
			}
			return lSwitches;
		}

		/// <summary>
		/// Returns the service name of the running exe: that of a ServiceInstaller in an installer
		/// marked [RunInstaller(true)], else that of its ServiceBase (its static Instance, or a new one).
		/// </summary>
		private static string GetOwnServiceName()
		{
			Type[] lTypes;
			try
			{
				lTypes = Assembly.GetEntryAssembly().GetTypes();
			}
			catch (ReflectionTypeLoadException lException)
			{
				lTypes = lException.Types.Where(t => t != null).ToArray();
			}
			foreach (Type lType in lTypes.Where(t => typeof(Installer).IsAssignableFrom(t) && !t.IsAbstract))
			{
				var lRunInstaller = (RunInstallerAttribute)Attribute.GetCustomAttribute(lType, typeof(RunInstallerAttribute));
				if (lRunInstaller == null || !lRunInstaller.RunInstaller)
					continue;
				var lInstaller = (Installer)Activator.CreateInstance(lType, true);
				ServiceInstaller lServiceInstaller = lInstaller.Installers.OfType<ServiceInstaller>().FirstOrDefault();
				if (lServiceInstaller != null && !string.IsNullOrEmpty(lServiceInstaller.ServiceName))
					return lServiceInstaller.ServiceName;
			}
			foreach (Type lType in lTypes.Where(t => typeof(ServiceBase).IsAssignableFrom(t) && !t.IsAbstract))
			{
				PropertyInfo lInstance = lType.GetProperty("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				var lService = lInstance != null && lType.IsAssignableFrom(lInstance.PropertyType)
					? (ServiceBase)lInstance.GetValue(null, null)
					: (ServiceBase)Activator.CreateInstance(lType, true);
				if (!string.IsNullOrEmpty(lService.ServiceName))
					return lService.ServiceName;
			}
			throw new InvalidOperationException("The exe holds no service.");
		}

		private static void Report(bool pSilent, string pMessage)
		{
			if (!pSilent)
				Console.WriteLine(pMessage);
		}

		#endregion
	}
}
