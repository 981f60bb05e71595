// Stand-in for the maker's framework, Jam.ServiceProcess.Service, over a stand-in for the Windows
// service manager: a service is an exe run under mono-service, registered by name in a folder
// (ServiceRegistry), whose lock file holds the pid of the running service.
using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;

namespace Jam.ServiceProcess
{
	/// <summary>
	/// Queries and controls services through the service manager stand-in.
	/// </summary>
	public static class Service
	{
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

		#endregion
	}
}
