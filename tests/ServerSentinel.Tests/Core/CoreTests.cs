using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using LumiSoft.Net;
using Xunit;

namespace ServerSentinel.Tests.Core
{
	/// <summary>
	/// The core's export and import of the configuration (C4), its settings files (C6), and the
	/// plug-ins with the generated sensor-data classes (C7). WatchConfig, the settings and the
	/// library manager are one per process.
	/// </summary>
	[Collection("WatchConfig")]
	public class CoreTests
	{
		/// <summary>
		/// The product's folder, bin at the root (the runner's folder is tests/ServerSentinel.Tests/bin).
		/// </summary>
		private static readonly string sBin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin"));

		static CoreTests()
		{
			// The plug-ins' own libraries (GsmComm, KCS.xAP …) lie in bin, the service's folder, where
			// the service finds them; the runner's folder does not hold them.
			AppDomain.CurrentDomain.AssemblyResolve += (pSender, pArgs) =>
			{
				string lFile = Path.Combine(sBin, new AssemblyName(pArgs.Name).Name + ".dll");
				return File.Exists(lFile) ? Assembly.LoadFrom(lFile) : null;
			};
		}

		/// <summary>
		/// Creates WatchConfig as the service does on a new SQLite database, in bin: the library
		/// manager loads the plug-ins from "Libraries" in the current directory.
		/// </summary>
		private static WatchConfig CreateWatchConfig(out string pFolder)
		{
			pFolder = Path.Combine(Path.GetTempPath(), "core-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(pFolder);
			// The stored database settings' file name is hidden (see PersistenceTests): the test hands them in.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static)
				.SetValue(null, new ConfigurationSQLite(Path.Combine(pFolder, "serversentinel.db")));
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
			string lCurrentDirectory = Environment.CurrentDirectory;
			try
			{
				Environment.CurrentDirectory = sBin;
				WatchConfig lConfig = WatchConfig.CreateInstance();
				lConfig.GroupRepository.Initialize();
				return lConfig;
			}
			finally
			{
				Environment.CurrentDirectory = lCurrentDirectory;
			}
		}

		/// <summary>
		/// A new activated sensor in the group.
		/// </summary>
		private static T NewSensor<T>(string pName, SensorGroup pGroup) where T : Sensor, new()
		{
			var lSensor = new T { Name = pName, ParentGroup = pGroup, State = SensorState.Activated, Timestamp = DateTime.Now };
			return lSensor;
		}

		[Fact]
		public void C4_ExportedConfigurationImportsIntoAnEmptyDatabase()
		{
			WatchConfig lConfig = CreateWatchConfig(out string lFolder);
			var lGroup = new SensorGroup { Name = "Servers", ParentGroup = lConfig.GroupRepository.Single() };
			lConfig.GroupRepository.Add(lGroup);
			var lCredential = new Credential { DisplayName = "admin", Username = "administrator" };
			lConfig.CredentialRepository.Add(lCredential);
			var lAction = new ActionWriteToFile { Name = "log", FilePath = Path.Combine(lFolder, "log.txt") };
			lConfig.ActionRepository.Add(lAction);
			FileSensor lSensor = NewSensor<FileSensor>("file", lGroup);
			lSensor.Credential = lCredential;
			var lCondition = new ConditionRelation { PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString() };
			lCondition.AssociatedActions.Add(lAction);
			// The guids written for the condition follow its actions after they have been read once.
			Assert.Equal(new[] { lAction.Guid }, lCondition.AssociatedActionGuids);
			lCondition.AssociatedActions.Remove(lAction);
			Assert.Empty(lCondition.AssociatedActionGuids);
			lCondition.AssociatedActions.Add(lAction);
			lSensor.Rules.Add(lCondition);
			lSensor.Triggers.Add(new IntervalTrigger(TimeSpan.FromMinutes(5)));
			lConfig.SensorRepository.Add(lSensor);
			string lFile = Path.Combine(lFolder, "export.xml");

			// As the GUI's export and import commands do, on the current WatchConfig.
			new ConfigurationSerializer(lConfig).Export(lFile);
			Assert.Equal(ApplicationSettings.ApplicationVersion.ToString(3), (string)XDocument.Load(lFile).Root.Attribute("Version"));
			WatchConfig lImported = CreateWatchConfig(out _);
			new ConfigurationSerializer(lImported).Import(lFile);

			// Read back by new repositories, in new sessions.
			var lGroups = new GroupRepository(lImported.SessionFactory);
			lGroups.Initialize();
			Assert.Equal("Servers", lGroups[lGroup.Guid].Name);
			Assert.Equal(SensorGroup.RootGuid, lGroups[lGroup.Guid].ParentGroup.Guid);
			var lCredentials = new CredentialRepository(lImported.SessionFactory);
			lCredentials.Initialize();
			Assert.Equal("administrator", Assert.IsType<Credential>(lCredentials[lCredential.Guid]).Username);
			var lActions = new ActionRepository(lImported.SessionFactory);
			lActions.Initialize();
			Assert.Equal(lAction.FilePath, Assert.IsType<ActionWriteToFile>(lActions[lAction.Guid]).FilePath);
			var lSensors = new SensorRepository(lImported.SessionFactory);
			lSensors.Initialize();
			FileSensor lLoaded = Assert.IsType<FileSensor>(lSensors.Single());
			Assert.Equal(lSensor.Guid, lLoaded.Guid);
			Assert.Equal(lGroup.Guid, lLoaded.ParentGroup.Guid);
			Assert.Equal(lCredential.Guid, lLoaded.Credential.Guid);
			ConditionRelation lLoadedCondition = Assert.IsType<ConditionRelation>(lLoaded.Rules.Single());
			Assert.Equal(ConditionOperator.NOT_EQUAL, lLoadedCondition.Operator);
			Assert.Equal(lAction.Guid, lLoadedCondition.AssociatedActions.Single().Guid);
			Assert.Equal(TimeSpan.FromMinutes(5), Assert.IsType<IntervalTrigger>(lLoaded.Triggers.Single()).Interval);
		}

		[Fact]
		public void C4_FileThatIsNoExportIsRefused()
		{
			WatchConfig lConfig = CreateWatchConfig(out string lFolder);
			string lFile = Path.Combine(lFolder, "settings.xml");
			File.WriteAllText(lFile, "<settings><setting name=\"SmtpServer\">mail</setting></settings>");

			Assert.Throws<InvalidOperationException>(() => new ConfigurationSerializer(lConfig).Import(lFile));
			Assert.Equal(SensorGroup.RootGuid, lConfig.GroupRepository.Single().Guid);
			Assert.Empty(lConfig.SensorRepository);
		}

		[Fact]
		public void C6_SettingsAreSavedAndReloadedFromTheirFiles()
		{
			int lPurge = Settings.Database.PurgeOlderThanXDays;
			int lDataLimit = Settings.Gui.View.DataLimit;
			int lThreadInterval = Settings.Service.General.ThreadInterval;
			string lSmtpServer = Settings.Template.SmtpServer;
			SslMode lEncryption = Settings.Template.SmtpEncryptionMode;
			string lSubject = Settings.Template.NotificationSubjectTemplate;
			try
			{
				Settings.Database.PurgeOlderThanXDays = 17;
				Settings.Gui.View.DataLimit = 123;
				Settings.Service.General.ThreadInterval = 1234;
				Settings.Template.SmtpServer = "mail.example";
				Settings.Save();
				// In the product's folders: the GUI's below the user's, the others below the shared application data.
				Assert.Contains(">123<", File.ReadAllText(Path.Combine(ApplicationSettings.ApplicationDataConfigurationPath, "View.GUI.settings")));
				Assert.Contains(">17<", File.ReadAllText(Path.Combine(ApplicationSettings.CommonApplicationDataConfigurationPath, "Database.settings")));

				// The service goes on using its settings while another process (the GUI) changes the mail server
				// through its own instance; the service's reload sees the change and keeps the rest.
				Assert.Equal(lEncryption, Settings.Template.SmtpEncryptionMode);
				SslMode lOtherEncryption = lEncryption == SslMode.SSL ? SslMode.None : SslMode.SSL;
				new TemplateSettings { SmtpServer = "other.example", SmtpEncryptionMode = lOtherEncryption }.Save();
				Settings.Reload();

				Assert.Equal("other.example", Settings.Template.SmtpServer);
				Assert.Equal(lOtherEncryption, Settings.Template.SmtpEncryptionMode);
				Assert.Equal(lSubject, Settings.Template.NotificationSubjectTemplate);
				Assert.Equal(17, Settings.Database.PurgeOlderThanXDays);
				Assert.Equal(123, Settings.Gui.View.DataLimit);
				Assert.Equal(1234, Settings.Service.General.ThreadInterval);
			}
			finally
			{
				Settings.Database.PurgeOlderThanXDays = lPurge;
				Settings.Gui.View.DataLimit = lDataLimit;
				Settings.Service.General.ThreadInterval = lThreadInterval;
				Settings.Template.SmtpServer = lSmtpServer;
				Settings.Template.SmtpEncryptionMode = lEncryption;
				Settings.Save();
			}
		}

		[Fact]
		public void C1_UpdateFrom31SavesTheSettingsAndTurnsTheGlobalSignalLightOffForSignalLightActions()
		{
			WatchConfig lConfig = CreateWatchConfig(out _);
			// A 3.1 database: a signal light action, its old settings rows, and no e-mail notification configured.
			var lLight = (Cysaren.ServerSentinel.Actions.Action)WatchConfig.InstanceFactory.InstantiateByName("Cysaren.ServerSentinel.Actions.ActionSignalLight");
			lLight.Name = "light";
			lConfig.ActionRepository.Add(lLight);
			using (NHibernate.ISession lSession = lConfig.SessionFactory.OpenSession())
			{
				lSession.CreateSQLQuery("create table GlobalSetting (Id INT not null primary key, Name NVARCHAR(255), Value NVARCHAR(255))").ExecuteUpdate();
				lSession.CreateSQLQuery("insert into GlobalSetting (Id, Name, Value) values (1, 'LogMaxRetentionDays', '17')").ExecuteUpdate();
				lSession.CreateSQLQuery("create table EmailNotification (EmailFrom NVARCHAR(255), SmtpServer NVARCHAR(255), SmtpPort INT, EmailRecipients NVARCHAR(255), SmtpUserName NVARCHAR(255), SmtpPassword NVARCHAR(255), NotificationBodyTemplate NVARCHAR(255), NotificationSubjectTemplate NVARCHAR(255), SmtpRequireSsl BIT, SmtpRequireTls BIT)").ExecuteUpdate();
				ApplicationSettings.SetDatabaseVersion(lSession, "3.1");
			}
			// The update saves every group of settings; the values in memory are put back afterwards, as the
			// signal light's start value is set, without the change event (the USB plug-in's handler of it looks
			// up the sensors of another test's WatchConfig in this one).
			var lGroups = new System.Configuration.ApplicationSettingsBase[] { Settings.Database, Settings.Gui.General, Settings.Gui.View, Settings.Gui.ValueFormatting, Settings.Service.General, Settings.Service.ValueFormatting, Settings.Template };
			var lValues = lGroups.Select(g => g.Properties.Cast<System.Configuration.SettingsProperty>().ToDictionary(p => p.Name, p => g[p.Name])).ToList();
			try
			{
				Settings.Service.General.PropertyValues["SignalLightNotification"].PropertyValue = true;
				// As the installer runs it after the schema update.
				new DatabaseUpdater(lConfig.PersistenceProvider, LibraryManager.Instance).PerformUpdates();

				Assert.Contains(">17<", File.ReadAllText(Path.Combine(ApplicationSettings.CommonApplicationDataConfigurationPath, "Database.settings")));
				// The global signal light would abort every signal light action (ActionSignalLight.Execute).
				Assert.False(Settings.Service.General.SignalLightNotification);
			}
			finally
			{
				for (int i = 0; i < lGroups.Length; i++)
					foreach (KeyValuePair<string, object> lValue in lValues[i])
						lGroups[i].PropertyValues[lValue.Key].PropertyValue = lValue.Value;
				Settings.Save();
			}
		}

		[Fact]
		public void C7_PluginsLoadAndASensorGetsAGeneratedDataClass()
		{
			WatchConfig lConfig = CreateWatchConfig(out string lFolder);

			// Every library in bin/Libraries is loaded (the native libusbaccess.so beside them is passed over)
			// and adds its sensor or action types.
			Assert.Equal(new[] { "HarddiskLibrary", "MailLibrary", "MiscLibrary", "NetworkLibrary", "OSLibrary", "USBLibrary" },
				LibraryManager.Instance.Libraries.Select(l => l.GetType().Name).OrderBy(n => n));
			List<Type> lTypes = WatchConfig.InstanceFactory.GetAvailableTypesForBaseTypes(new[] { typeof(Sensor), typeof(Cysaren.ServerSentinel.Actions.Action) });
			Assert.All(LibraryManager.Instance.Libraries, l => Assert.Contains(lTypes, t => t.Assembly == l.GetType().Assembly));

			// A database sensor's data class is generated from the columns of its query's result.
			DatabaseSensor lSensor = NewSensor<DatabaseSensor>("query", lConfig.GroupRepository.Single());
			// "assembly file;connection type;connection string" (Cysaren.Data.Utils.GetDatabaseConnection).
			lSensor.ConnectionString = Path.Combine(sBin, "System.Data.SQLite.dll") + ";System.Data.SQLite.SQLiteConnection;Data Source=" + Path.Combine(lFolder, "serversentinel.db");
			lSensor.SqlStatement = "SELECT 'web01' AS Server, 42 AS Load";
			lConfig.SensorRepository.Add(lSensor);
			// As the service's scheduled check runs it (SensorJob): check, conditions, saved data.
			lSensor.Execute();

			// Saved as a DatabaseSensorData; read back, it becomes the generated class again.
			SensorData lSaved = SensorDataRepository.Instance.Get(lSensor, 10).Single();
			Assert.True(lSaved.StatusFlag == SensorStatus.OK, lSaved.ErrorMessage);
			SensorData lData = ((IGenerateSubClassInterface)lSaved).GenerateInterface();
			Assert.IsAssignableFrom<ICompilerServiceGenerated>(lData);
			Assert.Equal("web01", lData.GetType().GetProperty("Server").GetValue(lData));
			Assert.Equal(42L, Convert.ToInt64(lData.GetType().GetProperty("Load").GetValue(lData)));
		}
	}
}
