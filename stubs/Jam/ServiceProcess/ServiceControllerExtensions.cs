// Stand-in for the maker's framework, the ServiceController extensions of Jam.ServiceProcess, over
// the service manager stand-in (ServiceRegistry).
using System;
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
			return Service.IsServiceInstalled(pController.ServiceName);
		}

		/// <summary>
		/// Returns the start mode of the service.
		/// </summary>
		public static ServiceStartMode GetStartType(this ServiceController pController)
		{
			return Service.GetServiceStartTyp(pController.ServiceName, pController.MachineName);
		}

		/// <summary>
		/// Starts the service and waits up to <paramref name="pTimeout"/> until it runs.
		/// </summary>
		public static void Start(this ServiceController pController, TimeSpan pTimeout)
		{
			Service.StartService(pController.ServiceName, pController.MachineName, pTimeout);
		}

		/// <summary>
		/// Stops the service and waits up to <paramref name="pTimeout"/> until it has stopped.
		/// </summary>
		public static void Stop(this ServiceController pController, TimeSpan pTimeout)
		{
			Service.StopService(pController.ServiceName, pController.MachineName, pTimeout);
		}
	}
}
