/*
 * Entry point that runs the sentinel either as a Windows service or, with /noservice, as a console
 * application. In service mode, Service first handles install-related arguments and some of its
 * results become exit codes. In console mode the service is started directly, and the main thread
 * polls a flag that the Ctrl handler sets.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using Jam;
using Cysaren.ServerSentinel.Service;
using Jam.ServiceProcess;
using Jam.Utils;
using Jam.Win32Wrapper;

static class Program
{
    /// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	public static int Main(string[] pArgs)
	{
	    JamUtilsCore.IsService = true;

	    if (!CommandLineParser.ContainsParam("/noservice")) {
	        var result = Service.HandleServiceExeParams();

	        // DoNotStart returns 0, ErrorStart returns -1 and ErrorInstallService returns -2. Any
	        // other result falls through to ServiceBase.Run, which blocks until the service stops.
	        switch (result) {
	            case ServiceInstallResult.DoNotStart:
	                return 0;
	            case ServiceInstallResult.ErrorStart:
	                return -1;
	            case ServiceInstallResult.ErrorInstallService:
	                return -2;
	        }

	        ServiceBase.Run(new ServiceBase[] { ServerSentinelService.Instance });
	    }
            else {
                const int sleepTime = 500;
            bool terminated = false;
	        ConsoleApi.AllocConsole();

            ConsoleApi.SetConsoleCtrlHandler(
                (evnt) => {
                    switch (evnt) {
                        case ConsoleCtrlEvent.CTRL_C:
                        case ConsoleCtrlEvent.CTRL_CLOSE:
                            Console.WriteLine("Termination of application has been requested.");
                            ServerSentinelService.Instance.StopFromConsole();
                            terminated = true;
                            Console.WriteLine("Application terminates now.");
                            Thread.Sleep(1000);
                            break;
                    }

                    // true if the handler processed the signal; otherwise, false
                    return false;
                }, true);

	        Console.WriteLine("Application should be terminated using CTRL+C to terminate gracefully. ");
            ServerSentinelService.Instance.StartFromConsole(pArgs);

            // Polls every 500 ms. The flag is set from the console control handler, which Windows
            // runs on a separate thread.
            while(!terminated) {
                Thread.Sleep(sleepTime);
            }
	    }

	    return 0;
	}
}
