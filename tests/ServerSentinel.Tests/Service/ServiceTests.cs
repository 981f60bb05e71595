using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Service;
using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
using Cysaren.ServerSentinel.Service.Wcf;
using Xunit;

namespace ServerSentinel.Tests.Service
{
	/// <summary>
	/// The service, WatchConfig and the database settings are one per process: these tests run
	/// alone, after the tests that run in parallel.
	/// </summary>
	[CollectionDefinition("WatchConfig", DisableParallelization = true)]
	public class WatchConfigCollection
	{
	}

	/// <summary>
	/// The service (S1–S4), started and stopped as `ServerSentinelServiceHost.exe /noservice` does
	/// (ServerSentinelService.StartFromConsole / StopFromConsole), each test on its own SQLite database.
	/// </summary>
	[Collection("WatchConfig")] // The service and WatchConfig are one per process.
	public class ServiceTests
	{
		/// <summary>
		/// A fresh folder with an empty Libraries folder and a SQLite database holding the root group,
		/// opened as the service opens it (WatchConfig.CreateInstance).
		/// </summary>
		internal static WatchConfig CreateDatabase(out string pFolder)
		{
			pFolder = Path.Combine(Path.GetTempPath(), "service-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(pFolder, "Libraries"));
			// The file of the stored database settings is named by a hidden (blanked) literal in
			// PersistenceProvider.ConfigurationPath, so the test hands its settings in itself: the
			// cached configurator that PersistenceProvider.HibernateConfigurator would read from that file.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new ConfigurationSQLite(Path.Combine(pFolder, "serversentinel.db")));
			// SensorDataRepository keeps the session factory of the first WatchConfig it sees.
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
			// The product's own switch: WatchConfig.IsService reads the entry assembly's name, which
			// is the test runner's here.
			WatchConfig.WatchConfigTestEnvironment = true;
			// The service's constructor moves to the service's folder; the library manager reads
			// "Libraries" from the current directory.
			Assert.NotNull(ServerSentinelService.Instance);
			Environment.CurrentDirectory = pFolder;
			WatchConfig lConfig = WatchConfig.CreateInstance();
			lConfig.GroupRepository.Initialize();
			return lConfig;
		}

		/// <summary>
		/// A new activated FileSensor checked every second. Without a path its check reports WARNING.
		/// </summary>
		internal static FileSensor NewSensor(WatchConfig pConfig, string pName)
		{
			var lSensor = new FileSensor { Name = pName, ParentGroup = pConfig.GroupRepository.Single(), State = SensorState.Activated, Timestamp = DateTime.Now };
			lSensor.Triggers.Add(new IntervalTrigger(TimeSpan.FromSeconds(1)));
			return lSensor;
		}

		/// <summary>
		/// StartFromConsole and StopFromConsole are internal; Program.Main /noservice calls them.
		/// </summary>
		private static void Console(string pMethod, params object[] pArgs)
		{
			typeof(ServerSentinelService).GetMethod(pMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ServerSentinelService.Instance, pArgs);
		}

		/// <summary>
		/// Runs the service on a free loopback port for the config-test endpoint (the agent master takes
		/// the next one) while pWhile runs, and stops it however pWhile ends.
		/// </summary>
		internal static void RunService(Action<int> pWhile)
		{
			var lListener = new TcpListener(IPAddress.Loopback, 0);
			lListener.Start();
			int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
			lListener.Stop();
			Settings.Service.WcfSettings.ConfigTestTcpPort = lPort;

			Console("StartFromConsole", (object)new string[0]);
			try
			{
				pWhile(lPort);
			}
			finally
			{
				Console("StopFromConsole");
			}
		}

		internal static void WaitFor(Func<bool> pCondition, string pWhat)
		{
			Stopwatch lWatch = Stopwatch.StartNew();
			while (!pCondition())
			{
				Assert.True(lWatch.Elapsed < TimeSpan.FromSeconds(20), "Timed out waiting for " + pWhat);
				Thread.Sleep(100);
			}
		}

		internal static bool IsListening(int pPort)
		{
			try
			{
				using (new TcpClient("127.0.0.1", pPort))
					return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		/// <summary>The sensor's saved data, read in a new session.</summary>
		private static IList<SensorData> SavedData(Sensor pSensor)
		{
			return SensorDataRepository.Instance.Get(pSensor, 10);
		}

		[Fact]
		public void S1_StartSchedulesActiveSensorsAndStopsCleanly()
		{
			WatchConfig lConfig = CreateDatabase(out string lFolder);
			FileSensor lSensor = NewSensor(lConfig, "file");
			lConfig.SensorRepository.Add(lSensor);

			RunService(pPort =>
			{
				// The service connects with its own WatchConfig, schedules the sensor, which runs and
				// whose data the SaveSensorData job saves; the config-test endpoint listens.
				WaitFor(() => WatchConfig.Instance != lConfig, "the service's database connection");
				WaitFor(() => SavedData(lSensor).Any(), "the scheduled sensor's saved data");
				WaitFor(() => IsListening(pPort), "the config-test endpoint");
				Assert.True(IsListening(pPort + 1));
			});

			// Stopped: the hosts are closed.
			Assert.False(IsListening(Settings.Service.WcfSettings.ConfigTestTcpPort));
			Assert.False(IsListening(Settings.Service.WcfSettings.ConfigTestTcpPort + 1));
		}

		[Fact]
		public void S2_ScheduledCheckSavesSensorDataAndRunsActions()
		{
			WatchConfig lConfig = CreateDatabase(out string lFolder);
			string lFile = Path.Combine(lFolder, "alert.txt");
			var lAction = new ActionWriteToFile { Name = "alert", FilePath = lFile, MessageTemplate = "alert" };
			lConfig.ActionRepository.Add(lAction);
			FileSensor lSensor = NewSensor(lConfig, "file");
			var lCondition = new ConditionRelation
			{
				Name = "not OK",
				PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString(),
				Criterion = new BinaryCriterion(new PropertyOperand("StatusFlag"), BinaryOperator.Inequality, new ConstantOperand(SensorStatus.OK.ToString()))
			};
			lCondition.AssociatedActions.Add(lAction);
			lSensor.Rules.Add(lCondition);
			lConfig.SensorRepository.Add(lSensor);

			RunService(pPort =>
			{
				WaitFor(() => SavedData(lSensor).Any(), "the scheduled sensor's saved data");
				Assert.Equal(SensorStatus.WARNING, SavedData(lSensor).First().StatusFlag);
				WaitFor(() => File.Exists(lFile), "the action's file");
				Assert.StartsWith("alert", File.ReadAllText(lFile));
				ActionLog lEntry = ActionLogRepository.Get().First();
				Assert.Equal("file", lEntry.SensorName);
				Assert.Equal("alert", lEntry.ActionName);
			});
		}

		[Fact]
		public void S3_ServiceFollowsChangesWrittenByTheGui()
		{
			WatchConfig lConfig = CreateDatabase(out string lFolder);

			RunService(pPort =>
			{
				WaitFor(() => WatchConfig.Instance != lConfig, "the service's database connection");
				// The GUI writes the sensor through its own repository and session.
				var lGui = new SensorRepository(WatchConfig.Instance.SessionFactory);
				lGui.Initialize();
				FileSensor lSensor = NewSensor(lConfig, "added by the GUI");
				lGui.Add(lSensor);
				Assert.False(WatchConfig.Instance.SensorRepository.ContainsGuid(lSensor.Guid));

				// What the IdentifyChanges job does every two seconds.
				WatchConfig.Instance.SensorRepository.Update(true);
				Assert.True(WatchConfig.Instance.SensorRepository.ContainsGuid(lSensor.Guid));
				WaitFor(() => SavedData(lSensor).Any(), "the new sensor's saved data");
			});
		}

		[Fact]
		public void S4_HousekeepingPurgesActionLogSensorDataAndDeletedSensors()
		{
			WatchConfig lConfig = CreateDatabase(out string lFolder);
			FileSensor lKept = NewSensor(lConfig, "kept");
			FileSensor lDeleted = NewSensor(lConfig, "deleted");
			lConfig.SensorRepository.Add(lKept);
			lConfig.SensorRepository.Add(lDeleted);
			using (NHibernate.ISession lSession = lConfig.SessionFactory.OpenSession())
			using (NHibernate.ITransaction lTransaction = lSession.BeginTransaction())
			{
				foreach (int lDaysAgo in new[] { ApplicationSettings.ActionLogPurgeInterval + 1, 0 })
					lSession.Save(new ActionLog { SensorName = "kept", ActionName = lDaysAgo.ToString(), CreationTime = DateTime.Now.AddDays(-lDaysAgo) });
				foreach (int lDaysAgo in new[] { Settings.Database.PurgeOlderThanXDays + 1, 0 })
				{
					SensorData lData = lKept.CreateSensorData();
					lData.CheckTime = DateTime.Now.AddDays(-lDaysAgo);
					// The setter is internal; Sensor.SensorData sets the origin so.
					typeof(SensorData).GetProperty(nameof(SensorData.DataOrigin)).SetValue(lData, lKept);
					lSession.Save(lData);
				}
				lTransaction.Commit();
			}
			lConfig.SensorRepository.Delete(lDeleted);

			// The jobs the service schedules daily (QuartzScheduler), in their order.
			new ActionLogPurgeJob().Execute(null).Wait();
			new SensorDataPurgeJob().Execute(null).Wait();
			new DeleteSensorsJob().Execute(null).Wait();

			Assert.Equal("0", ActionLogRepository.Get().Single().ActionName);
			Assert.True(SavedData(lKept).Single().CheckTime > DateTime.Now.AddDays(-1));
			var lSensors = new SensorRepository(lConfig.SessionFactory);
			lSensors.Initialize();
			Assert.Equal(lKept.Guid, lSensors.Single().Guid);
			Assert.Null(lSensors.Get(typeof(FileSensor), lDeleted.Id));
		}

		/// <summary>
		/// The user-name validator of the service's WCF logons, called as WCF calls it; no host of the service
		/// uses it yet. Here, beside the other tests that change the settings, none saves them meanwhile.
		/// </summary>
		[Fact]
		public void S5_UserNameValidatorAdmitsOnlyTheAccountsOfTheSettings()
		{
			ServiceWcfSettings lSettings = Settings.Service.WcfSettings;
			string lUserName = lSettings.UserName1;
			string lPassword = lSettings.Password1;
			try
			{
				lSettings.UserName1 = "monitor";
				lSettings.Password1 = "secret";
				var lValidator = new CustomUserNamePasswordValidator();

				// The pair once built into the binary is no account; the pair of the settings is.
				Assert.Throws<FaultException>(() => lValidator.Validate("test1", "PASSWORD_PLACEHOLDER_1"));
				lValidator.Validate("monitor", "secret");
			}
			finally
			{
				lSettings.UserName1 = lUserName;
				lSettings.Password1 = lPassword;
			}
		}

		/// <summary>Runs the built service exe with pArgs, as a user does, and returns its exit code.</summary>
		internal static int RunServiceExe(string pArgs)
		{
			// The test assembly's folder is tests/ServerSentinel.Tests/bin; the service is built into the repo's bin.
			string lExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin", "ServerSentinelServiceHost.exe");
			using (Process lProcess = Process.Start(new ProcessStartInfo("mono", "\"" + Path.GetFullPath(lExe) + "\" " + pArgs) { UseShellExecute = false }))
			{
				lProcess.WaitForExit();
				return lProcess.ExitCode;
			}
		}

		/// <summary>
		/// The pid of the started service, once it handles SIGTERM: mono-service writes its lock file (the
		/// stand-in's Running) before it has run OnStart and set up its signal handlers (SIGTERM, 15, is bit 14 of SigCgt).
		/// </summary>
		internal static int StartedServicePid(string pServices)
		{
			int lPid = int.Parse(File.ReadAllText(Path.Combine(pServices, ApplicationSettings.ServiceName + ".lock")).Trim());
			WaitFor(() => (Convert.ToUInt64(File.ReadAllLines("/proc/" + lPid + "/status").Single(l => l.StartsWith("SigCgt:")).Substring(7).Trim(), 16) & (1UL << 14)) != 0, "the service's SIGTERM handler");
			return lPid;
		}

		[Fact]
		public void S6_ServiceManagerStopsTheServiceWhileItRetriesItsDatabase()
		{
			// The service-manager stand-in (Jam.ServiceProcess) keeps its registrations in a folder of the test's own.
			string lServices = Path.Combine(Path.GetTempPath(), "services-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", lServices);
			int lPid = 0;
			try
			{
				Assert.Equal(0, RunServiceExe("-install"));
				Assert.Equal(0, RunServiceExe("-start"));
				// No database settings are stored (their file name is hidden), so the service retries its connection.
				lPid = StartedServicePid(lServices);

				// The GUI's restart (Jam.ServiceProcess.ServiceControllerExtensions): Stop returns once the process has ended.
				Jam.ServiceProcess.ServiceControllerExtensions.Stop(ApplicationSettings.ServiceController, TimeSpan.FromMinutes(1));
				Assert.Throws<ArgumentException>(() => Process.GetProcessById(lPid));
				Jam.ServiceProcess.ServiceControllerExtensions.Start(ApplicationSettings.ServiceController, TimeSpan.FromMinutes(1));
				lPid = StartedServicePid(lServices);

				Assert.Equal(0, RunServiceExe("-uninstall"));
				Assert.Throws<ArgumentException>(() => Process.GetProcessById(lPid));
				Assert.False(Jam.ServiceProcess.Service.IsServiceInstalled(ApplicationSettings.ServiceName));
			}
			finally
			{
				Environment.SetEnvironmentVariable("JAM_SERVICES_DIR", null);
				// A service the test failed to stop does not outlive it.
				try
				{
					if (lPid > 0)
						Process.GetProcessById(lPid).Kill();
				}
				catch (ArgumentException)
				{
				}
			}
		}
	}
}
