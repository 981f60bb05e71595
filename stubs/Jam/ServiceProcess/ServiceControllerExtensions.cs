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
		/// Returns the service name the controller was created with; Mono's controller does not give its
		/// ServiceName on Unix (it asks the Windows service manager), so it is read from the field that
		/// holds the constructor's argument.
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
