/*
 * Prepares the working folder, loggers and settings, then runs the installation wizard form
 * modally and turns how it closed into the process exit code: 1 when cancelled, otherwise 0.
 */
using System;
using System.Linq;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.InstallationWizard;
using Cysaren.ServerSentinel.Logging;
using System.Windows.Forms;

internal static class Program
{
	[STAThread]
	internal static int Main(string[] args)
	{
		// Libraries/*.dll and the files the updater removes are found relative to the program folder.
		Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
		LogHelper.InitializeGuiLoggers();
		ApplicationSettings.InitializeJamUtils(allowRemoteUpnp: true);
		// Matches only the exact, case-sensitive argument "/silent".
		bool silentInstallation = args.Contains("/silent");
		// Must run before any window is created.
		Application.SetCompatibleTextRenderingDefault(defaultValue: false);
		Application.EnableVisualStyles();
		using var installationWizardForm = new InstallationWizardForm(silentInstallation);
		Application.Run(installationWizardForm);
		return installationWizardForm.DialogResult == DialogResult.Cancel ? 1 : 0;
	}
}
