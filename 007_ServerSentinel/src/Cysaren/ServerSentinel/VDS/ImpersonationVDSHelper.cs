/*
 * Hosts and reaches a WCF service that runs storage health checks in a separate process. Static
 * helpers build a named-pipe host description and client proxies for it, and the instance side
 * answers incoming calls. CreateWcfServiceInstance produces the WCFServiceHost that GetWcfObject
 * and GetWcfControlObject need, so it must be called first. Each ImpersonatedCheck call hands the
 * observables and host name to a fresh ImpersonatedSensorChecker and returns its VDSCheckResult
 * unchanged.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Cysaren.ServerSentinel.Sensors;
using Jam.ServiceModel;
using System.ServiceModel;
using System.Globalization;
using System.Reflection;

namespace Cysaren.ServerSentinel.VDS
{
	/// <summary>
	/// InstanceContextMode.Single makes one object serve every incoming call; the class has no
	/// instance fields, so calls share no instance state.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public sealed class ImpersonationVDSHelper : IImpersonationVDSHelper, ITestChannel
	{
		/// <summary>
		/// Filled on the first read of ExecutablePath and reused afterwards; null or empty means it
		/// has not been computed yet.
		/// </summary>
		private static string executablePath;

		#region Construction des Objets WCF

		public static string ExecutablePath
		{
			get
			{
				if (string.IsNullOrEmpty(executablePath))
					executablePath =
						Path.Combine(
							Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location),
							"WcfImpersonationServiceHardDiskHealth.exe");

				return executablePath;
			}
		}

		public static WCFServiceHost CreateWcfServiceInstance(long pIdentifier)
		{
			var wcfService = new WCFServiceHost(WCFServiceHost.WcfBindingType.NamedPipeTransferMode);
			wcfService.Server = "localhost";

			// Invariant culture means the same number gives the same identifier text on any
			// machine, whatever its regional settings.
			wcfService.InstanceIdentifier = pIdentifier.ToString(CultureInfo.InvariantCulture);
			wcfService.RemoteEndPointExe = "WcfImpersonationServiceHardDiskHealth.exe";

			var reg = new Regex(" ");
			wcfService.ProductName = reg.Replace("ServerSentinel", string.Empty);

			return wcfService;
		}

		public static IImpersonationVDSHelper GetWcfObject(WCFServiceHost pServiceInstance)
		{
			// Both proxy getters pass identical settings and differ only in the contract type they
			// request.
			return
				WCFClientChannelFactory.GetWFCObject<IImpersonationVDSHelper, CallBackDummy>(pServiceInstance,
				                                                                             600,
				                                                                             null,
				                                                                             true,
				                                                                             false,
				                                                                             null);
		}

		public static IApplicationControl GetWcfControlObject(WCFServiceHost pServiceInstance)
		{
			return
				WCFClientChannelFactory.GetWFCObject<IApplicationControl, CallBackDummy>(pServiceInstance,
				                                                                             600,
				                                                                             null,
				                                                                             true,
				                                                                             false,
				                                                                             null);
		}
		#endregion

		#region Implementation IVDSHelper
		VDSCheckResult IImpersonationVDSHelper.ImpersonatedCheck(VDSSensor_Observable[] pObservables, string pHost)
		{

			// A new checker per call gives each request its own StorageInventory for pHost, so
			// nothing is reused between calls.
			var observableManager = new ImpersonatedSensorChecker(pHost);

			var result = observableManager.CheckObservables(pObservables);
			
			return result;
		}
		#endregion

		#region Implementation ITestChannel
		/// <summary>
		/// Does nothing, so a call that completes only shows that the channel reached this service.
		/// </summary>
		void ITestChannel.TestChannel()
		{ return; }

		#endregion
	}
}
