// Stand-in for the maker's framework, the ServiceController extensions of Jam.ServiceProcess, over
// the service manager stand-in (ServiceRegistry).
using System;
using System.Reflection;
using System.ServiceProcess;

namespace Jam.ServiceProcess
{
	/// <summary>
	/// Queries and controls the service a <see cref="ServiceController"/> names.
	/// </summary>
	public static class ServiceControllerExtensions
	{
		/// <summary>
		/// Returns whether the service is installed.
		/// </summary>
		public static bool IsInstalled(this ServiceController pController)
		{
			return Service.IsServiceInstalled(NameOf(pController));
		}

		/// <summary>
		/// Returns the start mode of the service.
		/// </summary>
		public static ServiceStartMode GetStartType(this ServiceController pController)
		{
			return Service.GetServiceStartTyp(NameOf(pController), pController.MachineName);
		}

		/// <summary>
		/// Returns the status of the service (Mono's ServiceController.Status asks the Windows service manager).
		/// </summary>
		public static ServiceControllerStatus GetStatus(this ServiceController pController)
		{
			return Service.GetServiceStatus(NameOf(pController), pController.MachineName);
		}

		/// <summary>
		/// Starts the service and waits up to <paramref name="pTimeout"/> until it runs.
		/// </summary>
		public static void Start(this ServiceController pController, TimeSpan pTimeout)
		{
			Service.StartService(NameOf(pController), pController.MachineName, pTimeout);
		}

		/// <summary>
		/// Stops the service and waits up to <paramref name="pTimeout"/> until it has stopped.
		/// </summary>
		public static void Stop(this ServiceController pController, TimeSpan pTimeout)
		{
			Service.StopService(NameOf(pController), pController.MachineName, pTimeout);
		}

		/// <summary>
		/// The name the controller was made with: Mono's ServiceController asks the Windows service manager for
		/// its ServiceName (NotImplementedException) and keeps the given name in a field of its own.
		/// </summary>
		private static string NameOf(ServiceController pController)
		{
			try
			{
				return pController.ServiceName;
			}
			catch (NotImplementedException)
			{
				return (string)typeof(ServiceController).GetField("_name", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pController);
			}
		}
	}
}
