/*
 * Decides how the sentinel process runs. With -d it runs the service as an ordinary application.
 * Otherwise the helper's handling of the service parameters either ends the process with a code or
 * passes the service to ServiceBase.Run.
 */
namespace Cysaren.ServerSentinel.Service {
	using System;
	using System.ServiceProcess;
	using log4net;
	using Cysaren.DataModel.Interfaces;
	using Cysaren.NHibernateSetup;
	using Cysaren.ServerSentinelDataModel;
	using Jam.Utils;

	using Cysaren.NHibernateSetup.Micro;
	using Jam.ServiceProcess;

	static class Program {
		[STAThread]
		public static int Main(string[] pArgs) {
			if (CommandLineParser.ContainsParam("-d")) {
				ServerSentinelService lServerSentinelService = new ServerSentinelService();
				lServerSentinelService.StartAsOrdinaryApplication(pArgs);
				return 0;
			}
			ServiceInstallResult lServicePresenceResult = ServiceInstallResult.Success;
			// Returns 0 after a successful install, -1 when the process should run as an
			// application and -2 on abort. Any other result runs the service.
			switch (lServicePresenceResult = Service.HandleServiceExeParams()) {
				case ServiceInstallResult.ServiceInstalledSuccessfully: { return 0; }
				case ServiceInstallResult.ShouldRunAsApplication: { return -1; }
				case ServiceInstallResult.Abort: { return -2; }
				default: {
						ServiceBase[] ServicesToRun;

						ServicesToRun = new ServiceBase[] { 
						new ServerSentinelService()
					};

						ServiceBase.Run(ServicesToRun);
					} break;
			}

			return 0;
		}
	}
}
