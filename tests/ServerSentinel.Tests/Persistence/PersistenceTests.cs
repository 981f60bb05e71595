using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Xunit;

namespace ServerSentinel.Tests.Persistence
{
	/// <summary>
	/// The core's persistence (C1, C2): WatchConfig creates the schema on an empty database, and the
	/// repositories it creates save and load groups, credentials, sensors with their conditions and
	/// actions, and sensor data. Each test works in its own folder.
	/// </summary>
	[Collection("WatchConfig")] // The static database settings and the current folder are one per process.
	public class PersistenceTests
	{
		/// <summary>
		/// Creates WatchConfig as the service does (WatchConfig.CreateInstance) on the given database,
		/// working in a fresh folder that holds the (empty) Libraries folder the library manager reads.
		/// </summary>
		private static WatchConfig CreateWatchConfig(Configuration pDatabase, string pFolder)
		{
			Directory.CreateDirectory(Path.Combine(pFolder, "Libraries"));
			// The file of the stored database settings is named by a hidden (blanked) literal in
			// PersistenceProvider.ConfigurationPath, so the test hands its settings in itself: the
			// cached configurator that PersistenceProvider.HibernateConfigurator would read from that file.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pDatabase);
			// SensorDataRepository keeps the session factory of the first WatchConfig it sees (the service
			// creates one per process); each test has its own database, so the cached one is dropped.
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);

			string lCurrentDirectory = Environment.CurrentDirectory;
			try
			{
				// The library manager reads "Libraries" relative to the current directory.
				Environment.CurrentDirectory = pFolder;
				return WatchConfig.CreateInstance();
			}
			finally
			{
				Environment.CurrentDirectory = lCurrentDirectory;
			}
		}

		private static string NewFolder()
		{
			string lFolder = Path.Combine(Path.GetTempPath(), "persistence-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(lFolder);
			return lFolder;
		}

		/// <summary>
		/// A new sensor as the GUI sets one up (SensorsOverviewModel.CreateSensor: activated, in a group,
		/// time-stamped). The GUI adds to Rules as if the sensor had made it, but Sensor has no
		/// constructor, so its rules and triggers are set as Sensor.CopyTo sets them on a copy.
		/// </summary>
		private static FileSensor NewSensor(string pName, SensorGroup pGroup)
		{
			var lSensor = new FileSensor { Name = pName, ParentGroup = pGroup, State = SensorState.Activated, Timestamp = DateTime.Now };
			return lSensor;
		}

		private static WatchConfig AssertSchemaCreate(Configuration pDatabase, string pFolder)
		{
			int lSchemaCreated = 0;
			EventHandler lHandler = (pSender, pArgs) => lSchemaCreated++;
			PersistenceProvider.SchemaCreated += lHandler;
			try
			{
				WatchConfig lConfig = CreateWatchConfig(pDatabase, pFolder);

				Assert.Same(lConfig, WatchConfig.Instance);
				Assert.Equal(1, lSchemaCreated);
				Assert.True(lConfig.CheckConnection());
				Assert.False(lConfig.PersistenceProvider.IsDatabaseEmpty);
				// The default content: the root group.
				lConfig.GroupRepository.Initialize();
				Assert.Equal(SensorGroup.RootGuid, lConfig.GroupRepository.Single().Guid);
				// Every mapped class reads from its created table, with all its columns.
				using (NHibernate.ISession lSession = lConfig.SessionFactory.OpenSession())
				{
					foreach (string lEntity in lConfig.SessionFactory.GetAllClassMetadata().Keys)
						lSession.CreateCriteria(lEntity).SetMaxResults(1).List();
				}
				return lConfig;
			}
			finally
			{
				PersistenceProvider.SchemaCreated -= lHandler;
			}
		}

		[Fact]
		public void C1_SchemaCreateOnSqlite()
		{
			string lFolder = NewFolder();
			AssertSchemaCreate(new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")), lFolder);
		}

		[Fact]
		public void C1_SchemaCreateOnMariaDb()
		{
			var lDatabase = new ConfigurationMySQL { Server = "127.0.0.1", ServerPort = "13306", Database = "serversentinel", Username = "serversentinel", Password = "serversentinel" };
			string lFolder = NewFolder();
			// A fresh database: drop what an earlier run created.
			WatchConfig lConfig = CreateWatchConfig(lDatabase, lFolder);
			lConfig.PersistenceProvider.SchemaDrop();

			lConfig = AssertSchemaCreate(lDatabase, lFolder);
			// On MariaDB the column types match the mappings too (SQLite reports its identity
			// columns as "integer", which NHibernate's validation does not take for BIGINT). Once a
			// test of this process has loaded the plug-ins, their tables are mapped too; MariaDB reports
			// their decimal columns as "decimal", which the validation does not take for NUMERIC(19,5).
			try
			{
				lConfig.PersistenceProvider.SchemaValidate();
			}
			catch (NHibernate.SchemaValidationException lException)
			{
				Assert.All(lException.ValidationErrors, pError => Assert.EndsWith("Found: decimal, Expected NUMERIC(19,5)", pError));
			}
		}

		[Fact]
		public void C1_ConnectionStringsCarryTheSettingsAndAPasswordWithQuoteAndSemicolon()
		{
			const string cPassword = "a\"b;c";
			var lMySql = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder(new ConfigurationMySQL { Server = "db", ServerPort = "3306", Database = "mon", Username = "u", Password = cPassword }.ConnectionString);
			Assert.Equal(cPassword, lMySql.Password);
			var lMsSql = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = new ConfigurationMsSQL { Server = "db", Catalog = "mon", Username = "u", Password = cPassword }.ConnectionString };
			Assert.Equal(new object[] { "db", "mon", cPassword }, new[] { lMsSql["Server"], lMsSql["Database"], lMsSql["Pwd"] });
		}

		[Fact]
		public void C1_UpdateFrom32KeepsTheComparisonRows()
		{
			string lFolder = NewFolder();
			WatchConfig lConfig = CreateWatchConfig(new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")), lFolder);
			// A 3.2 database: its Comparison table (the user conditions) holds a row and has no
			// ExceptionVariableReference yet.
			using (NHibernate.ISession lSession = lConfig.SessionFactory.OpenSession())
			{
				lSession.CreateSQLQuery("create table Comparison (Id INT not null primary key, ComparisonText NVARCHAR(255) not null)").ExecuteUpdate();
				lSession.CreateSQLQuery("insert into Comparison (Id, ComparisonText) values (1, 'CPU > 90')").ExecuteUpdate();
				ApplicationSettings.SetDatabaseVersion(lSession, "3.2");
			}

			// As the installer runs it after the schema update.
			new Cysaren.ServerSentinel.DatabaseUpdater(lConfig.PersistenceProvider, Cysaren.ServerSentinel.Libraries.LibraryManager.Instance).PerformUpdates();

			using (NHibernate.ISession lSession = lConfig.SessionFactory.OpenSession())
			{
				Assert.Equal(1L, Convert.ToInt64(lSession.CreateSQLQuery("select count(*) from Comparison where Id = 1 and ExceptionVariableReference = 0").UniqueResult()));
			}
		}

		[Fact]
		public void C2_RepositoriesSaveAndLoad()
		{
			string lFolder = NewFolder();
			WatchConfig lConfig = CreateWatchConfig(new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")), lFolder);
			lConfig.GroupRepository.Initialize();
			SensorGroup lRoot = lConfig.GroupRepository.Single();

			var lGroup = new SensorGroup { Name = "Servers", ParentGroup = lRoot };
			lConfig.GroupRepository.Add(lGroup);
			var lCredential = new Credential { DisplayName = "admin", Username = "administrator" };
			lConfig.CredentialRepository.Add(lCredential);
			var lAction = new ActionWriteToFile { Name = "log", FilePath = Path.Combine(lFolder, "log.txt") };
			lConfig.ActionRepository.Add(lAction);
			FileSensor lSensor = NewSensor("file", lGroup);
			var lCondition = new ConditionRelation { PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString() };
			lCondition.AssociatedActions.Add(lAction);
			lSensor.Rules.Add(lCondition);
			lSensor.Triggers.Add(new IntervalTrigger(TimeSpan.FromMinutes(5)));
			lConfig.SensorRepository.Add(lSensor);
			SensorData lData = lSensor.SensorData;
			lData.CheckTime = DateTime.Now;
			lData.StatusFlag = SensorStatus.WARNING;
			Sensor.PersistCheckResult(lData, true);

			// Loaded back by new repositories, in new sessions.
			var lGroups = new GroupRepository(lConfig.SessionFactory);
			lGroups.Initialize();
			Assert.Equal(lRoot.Guid, lGroups.Single(i => i.Guid == lGroup.Guid).ParentGroup.Guid);
			Assert.Equal("Servers", lGroups[lGroup.Guid].Name);
			var lCredentials = new CredentialRepository(lConfig.SessionFactory);
			lCredentials.Initialize();
			Assert.Equal("administrator", Assert.IsType<Credential>(lCredentials.Single()).Username);
			var lActions = new ActionRepository(lConfig.SessionFactory);
			lActions.Initialize();
			Assert.Equal(lAction.FilePath, Assert.IsType<ActionWriteToFile>(lActions.Single()).FilePath);
			var lSensors = new SensorRepository(lConfig.SessionFactory);
			lSensors.Initialize();
			FileSensor lLoaded = Assert.IsType<FileSensor>(lSensors.Single());
			Assert.Equal("file", lLoaded.Name);
			Assert.Equal(lGroup.Guid, lLoaded.ParentGroup.Guid);
			ConditionRelation lLoadedCondition = Assert.IsType<ConditionRelation>(lLoaded.Rules.Single());
			Assert.Equal(ConditionOperator.NOT_EQUAL, lLoadedCondition.Operator);
			Assert.Equal(lAction.Guid, lLoadedCondition.AssociatedActions.Single().Guid);
			Assert.Equal(TimeSpan.FromMinutes(5), Assert.IsType<IntervalTrigger>(lLoaded.Triggers.Single()).Interval);
			Assert.Equal(lSensor.Guid, lSensors.GetReferencingObjects((Cysaren.ServerSentinel.Actions.Action)lAction).Single().Guid);
			SensorData lLoadedData = SensorDataRepository.Instance.Get(lLoaded, 10).Single();
			Assert.Equal(SensorStatus.WARNING, lLoadedData.StatusFlag);
			Assert.Equal(lData.Id, lLoadedData.Id);
			// A cancelled delete of a group with content keeps the group, in memory as in the database.
			lConfig.GroupRepository.Delete(lGroup, pGroup => DeleteGroupOperation.Cancel, (pSensor, pDependants) => true);
			Assert.Contains(lGroup, lConfig.GroupRepository);
		}

		[Fact]
		public void DeletedSensorsAreRemovedWithTheirData()
		{
			string lFolder = NewFolder();
			WatchConfig lConfig = CreateWatchConfig(new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")), lFolder);
			lConfig.GroupRepository.Initialize();
			SensorGroup lRoot = lConfig.GroupRepository.Single();
			FileSensor lKept = NewSensor("kept", lRoot);
			FileSensor lDeleted = NewSensor("deleted", lRoot);
			lConfig.SensorRepository.Add(lKept);
			lConfig.SensorRepository.Add(lDeleted);
			foreach (Sensor lSensor in new Sensor[] { lKept, lDeleted })
			{
				lSensor.SensorData.CheckTime = DateTime.Now;
				Sensor.PersistCheckResult(lSensor.SensorData, true);
			}

			lConfig.SensorRepository.Delete(lDeleted);
			// Marked deleted: gone from the repository, still in the database until DeleteOldSensors.
			Assert.Equal("kept", lConfig.SensorRepository.Single().Name);
			Assert.Single(SensorDataRepository.Instance.Get(lDeleted, 10));
			lConfig.SensorRepository.DeleteOldSensors();

			var lSensors = new SensorRepository(lConfig.SessionFactory);
			lSensors.Initialize();
			Assert.Equal(lKept.Guid, lSensors.Single().Guid);
			Assert.Null(lSensors.Get(typeof(FileSensor), lDeleted.Id));
			Assert.Empty(SensorDataRepository.Instance.Get(lDeleted, 10));
			Assert.Single(SensorDataRepository.Instance.Get(lKept, 10));
		}

		[Fact]
		public void PurgeRemovesOnlySensorDataOlderThanTheRetention()
		{
			string lFolder = NewFolder();
			WatchConfig lConfig = CreateWatchConfig(new ConfigurationSQLite(Path.Combine(lFolder, "serversentinel.db")), lFolder);
			lConfig.GroupRepository.Initialize();
			FileSensor lSensor = NewSensor("file", lConfig.GroupRepository.Single());
			lConfig.SensorRepository.Add(lSensor);
			foreach (int lDaysAgo in new[] { 31, 29, 0 })
			{
				// Each check starts with new sensor data.
				lSensor.ResetSensorData();
				SensorData lData = lSensor.SensorData;
				lData.CheckTime = DateTime.Now.AddDays(-lDaysAgo);
				Sensor.PersistCheckResult(lData, true);
			}

			int lRetention = Settings.Database.PurgeOlderThanXDays;
			try
			{
				Settings.Database.PurgeOlderThanXDays = 30;
				SensorDataRepository.Instance.Purge();
			}
			finally
			{
				Settings.Database.PurgeOlderThanXDays = lRetention;
			}

			IList<SensorData> lKept = SensorDataRepository.Instance.Get(lSensor, 10);
			Assert.Equal(2, lKept.Count);
			Assert.All(lKept, pData => Assert.True(pData.CheckTime > DateTime.Now.AddDays(-30)));
		}
	}
}
