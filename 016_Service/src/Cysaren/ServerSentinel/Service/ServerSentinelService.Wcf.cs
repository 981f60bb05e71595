namespace Cysaren.ServerSentinel.Service
{
	using System;
	using System.ServiceModel;
	using Cysaren.ServerSentinel.Configuration;
	using Cysaren.ServerSentinel.Wcf;
	using Jam.ServiceModel;

	// --------------------------------------------------------------------------
	/// <summary>
	/// The WCF endpoints of the service: the configuration test the GUI calls and the agent master.
	/// </summary>
	public partial class ServerSentinelService
	{
		// ----------------------------------------------------------------------
		/// <summary>
		/// Opens the configuration test service (<see cref="IConfigTestService"/> at
		/// ConfigTestUrlPath, <see cref="IConfigTestEventbasedService"/> at ConfigTestEventbasedUrlPath)
		/// on net.tcp at ConfigTestTcpPort of the service's WCF settings, then the agent master on the
		/// next port. Named pipes are not used: Mono does not support them, and TCP also serves a GUI
		/// on another computer. A host that cannot be opened is logged; the service runs on without it.
		/// </summary>
		private void ConfigureServerSentinelNamedPipe()
		{
			ServiceWcfSettings wcfSettings = Settings.Service.WcfSettings;

			// Both contracts listen on the one address of the port and are told apart by their path,
			// so the port has a single listener (Mono opens one socket per listen address).
			Uri listenUri = new UriBuilder(Uri.UriSchemeNetTcp, WcfHostName, wcfSettings.ConfigTestTcpPort).Uri;
			NetTcpBinding binding = ServiceHostManager.CreateBinding();
			ServiceHost<ConfigTestService> configTestHost = new ServiceHost<ConfigTestService>(listenUri);

			try
			{
				configTestHost.AddServiceEndpoint(typeof(IConfigTestService), binding, new Uri(listenUri, wcfSettings.ConfigTestUrlPath), listenUri);
				configTestHost.AddServiceEndpoint(typeof(IConfigTestEventbasedService), binding, new Uri(listenUri, wcfSettings.ConfigTestEventbasedUrlPath), listenUri);
				configTestHost.Open();

				serverSentinelNamedPipeService = configTestHost;
				logger.InfoFormat("Configuration test service is listening on {0}{1} and {0}{2}.", listenUri, wcfSettings.ConfigTestUrlPath, wcfSettings.ConfigTestEventbasedUrlPath);
			}
			catch (Exception ex)
			{
				configTestHost.Abort();
				logger.Error(string.Format("Unable to open the configuration test service on {0}.", listenUri), ex);
			}

			try
			{
				ServiceHostManager.Instance.ServiceUri = new UriBuilder(Uri.UriSchemeNetTcp, WcfHostName, wcfSettings.ConfigTestTcpPort + 1) { Path = AgentMasterUrlPath }.Uri;
				ServiceHostManager.Instance.StartHost();
			}
			catch (Exception ex)
			{
				logger.Error(string.Format("Unable to open the agent master on {0}.", ServiceHostManager.Instance.ServiceUri), ex);
			}
		}

		#region Private Members

		// ----------------------------------------------------------------------
		/// <summary>
		/// Host of the endpoint addresses. On Windows a net.tcp listener takes every address of the
		/// computer whatever host its address names; Mono listens on the address the host resolves to.
		/// </summary>
		private const string WcfHostName = "localhost";

		/// <summary>
		/// Path of the agent master endpoint, named like the configuration test paths.
		/// </summary>
		private const string AgentMasterUrlPath = "com/jam/serversentinel/agentmaster";

		#endregion Private Members
	}
}
