using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.InstallationWizard;
using Cysaren.ServerSentinel.Persistence;
using ServiceManager = Jam.ServiceProcess.Service;
using Xunit;

namespace ServerSentinel.Tests.Setup
{
	/// <summary>
	/// The installation wizard (I1): its form up to its first page's Next, which stops at the stored database
	/// settings' hidden file name, and its install steps (Installer, internal to InstallationWizard.exe), run as
	/// the wizard's last page runs them, on a SQLite database in a fresh folder, with the service manager
	/// stand-in's registrations in a folder of their own (JAM_SERVICES_DIR, inherited by the programs it starts).
	/// </summary>
	[Collection("WatchConfig")] // The database settings, the library manager and the current directory are one per process.
	public class InstallationWizardTests : IDisposable
	{
		private readonly string mFolder = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));
		private readonly string mServicesDir = Environment.GetEnvironmentVariable("JAM_SERVICES_DIR");
		private readonly int mTcpPort = Settings.Service.WcfSettings.ConfigTestTcpPort;

		public InstallationWizardTests()
		{
			Directory.CreateDirectory(Path.Combine(mFolder, "Libraries"));
			Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", Path.Combine(mFolder, "services"));
			// The library manager reads "Libraries" in the current directory (none here).
			Environment.CurrentDirectory = mFolder;
			// What Program.Main does before it creates the wizard.
			ApplicationSettings.InitializeJamUtils(allowRemoteUpnp: true);
			// The file of the stored database settings is named by a hidden (blanked) literal in
			// PersistenceProvider.ConfigurationPath, so the test hands its settings in itself.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new ConfigurationSQLite(Path.Combine(mFolder, "serversentinel.db")));
		}

		public void Dispose()
		{
			if (ServiceManager.IsServiceInstalled(ApplicationSettings.ServiceName) && ServiceManager.GetServiceStatus(ApplicationSettings.ServiceName, ".") == ServiceControllerStatus.Running)
				ServiceManager.SimpleStopService(ApplicationSettings.ServiceName, ".");
			Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", mServicesDir);
			// The installer saves the port the wizard was given into the shared service settings.
			Settings.Service.WcfSettings.ConfigTestTcpPort = mTcpPort;
			Settings.Service.WcfSettings.Save();
		}

		/// <summary>
		/// Runs the installer as the wizard's progress page does: new Installer(arguments).InstallAsync(progress),
		/// with the arguments its CreateArguments builds (InstallSettings and Installer are internal).
		/// </summary>
		private static void Install(IDictionary<string, object> pArguments)
		{
			Assembly lWizard = Assembly.Load("InstallationWizard");
			object lSettings = Activator.CreateInstance(lWizard.GetType("InstallSettings"), true);
			foreach (KeyValuePair<string, object> lArgument in pArguments)
				lSettings.GetType().GetProperty(lArgument.Key, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lSettings, lArgument.Value);
			object lInstaller = Activator.CreateInstance(lWizard.GetType("Installer"), BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { lSettings }, null);
			var lTask = (Task)lInstaller.GetType().GetMethod("InstallAsync", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(lInstaller, new object[] { new Progress<DetailedProgress>() });
			lTask.GetAwaiter().GetResult();
		}

		[Fact]
		public void I1_WizardOpensOnTheBackupAndDatabasePage()
		{
			// Created and shown as Program.Main does without /silent: the form builds its pages (the database page
			// with the database control of all four engines), Shown shows the first page.
			using (var lForm = new InstallationWizardForm(false))
			{
				lForm.Show();
				Application.DoEvents();

				// The first page: with no stored database settings file (its name is hidden, the path is a folder) the
				// backup options are hidden and cleared; the current (default) database is chosen. Next then reads that
				// file and stops (README).
				Assert.False(((GroupBox)lForm.Controls.Find("backupConfigurationGroupBox", true).Single()).Visible);
				Assert.False(((CheckBox)lForm.Controls.Find("backupConfigurationCheckBox", true).Single()).Checked);
				Assert.True(((RadioButton)lForm.Controls.Find("databaseDefaultRadioButton", true).Single()).Checked);
			}
		}

		[Fact]
		public void I1_InstallBacksUpCreatesTheDatabaseAndRegistersAndStartsTheService()
		{
			string lBackups = Path.Combine(mFolder, "backups");
			// A free port for the service's configuration endpoint.
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			lListener.Stop();

			// A first installation: the backup options as checked by default, and (the service not yet
			// installed) the local system account and the port of the service configuration page.
			Install(new Dictionary<string, object>
			{
				{ "CreateBackup", true }, { "BackupPath", lBackups }, { "UseRemoteDatabase", true },
				{ "ServicePassword", ServiceAccount.LocalSystem.ToString() }, { "TcpPort", lPort }
			});

			// The configuration folder is copied into a time-stamped folder of the (new) backup folder.
			string lBackup = Assert.Single(Directory.GetDirectories(lBackups, "Backup_*"));
			Assert.Equal(Directory.GetFiles(ApplicationSettings.CommonApplicationDataConfigurationPath).Select(Path.GetFileName).OrderBy(pName => pName),
				Directory.GetFiles(lBackup).Select(Path.GetFileName).OrderBy(pName => pName));
			Assert.NotEmpty(Directory.GetFiles(lBackup));
			// The database got its schema and default content.
			WatchConfig lConfig = WatchConfig.CreateInstance();
			lConfig.GroupRepository.Initialize();
			Assert.Equal(SensorGroup.RootGuid, lConfig.GroupRepository.Single().Guid);
			lConfig.GroupRepository.Add(new SensorGroup { Name = "Servers", ParentGroup = lConfig.GroupRepository.Single() });
			// The service program registered itself as ServerSentinelService, not started; the port was saved.
			Assert.True(ServiceManager.IsServiceInstalled(ApplicationSettings.ServiceName));
			Assert.Equal(ServiceControllerStatus.Stopped, ServiceManager.GetServiceStatus(ApplicationSettings.ServiceName, "."));
			Assert.Equal(lPort, Settings.Service.WcfSettings.ConfigTestTcpPort);

			// Run again, as the wizard runs when the service is installed (only the backup options):
			// the database keeps its content and the service is started.
			Install(new Dictionary<string, object> { { "CreateBackup", false }, { "BackupPath", lBackups } });

			Assert.Equal(ServiceControllerStatus.Running, ServiceManager.GetServiceStatus(ApplicationSettings.ServiceName, "."));
			var lGroups = new GroupRepository(WatchConfig.CreateInstance().SessionFactory);
			lGroups.Initialize();
			Assert.Contains(lGroups, pGroup => pGroup.Name == "Servers");
		}

		[Fact]
		public void I1_ServiceDisabledByTheUserIsNotStarted()
		{
			// The service program registers itself as the installer has it do, then the user disables it
			// in the service manager (the stand-in keeps the start mode in the registration).
			string lServiceExe = Path.Combine(ApplicationSettings.ApplicationBasePath, ApplicationSettings.ServiceExe);
			Assert.Equal(0, Jam.IO.Files.Exec(lServiceExe, "/install /silent", 60000, true));
			string lRegistration = Path.Combine(mFolder, "services", ApplicationSettings.ServiceName + ".service");
			File.WriteAllLines(lRegistration, File.ReadAllLines(lRegistration).Select(pLine => pLine.StartsWith("StartMode=") ? "StartMode=Disabled" : pLine));

			// Installed over it: the installer does not try to start a disabled service (it would wait for it).
			Install(new Dictionary<string, object> { { "CreateBackup", false }, { "BackupPath", Path.Combine(mFolder, "backups") } });

			Assert.Equal(ServiceControllerStatus.Stopped, ServiceManager.GetServiceStatus(ApplicationSettings.ServiceName, "."));
		}
	}
}
