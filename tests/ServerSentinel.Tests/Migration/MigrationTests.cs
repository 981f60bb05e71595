using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.DatabaseMigration;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Xunit;

namespace ServerSentinel.Tests.Migration
{
	/// <summary>
	/// The database migration (C5): the migration form's worker runs MigrationRunner from the stored
	/// database into the chosen one, with the core's migrater and those of the loaded plug-ins.
	/// </summary>
	[Collection("WatchConfig")] // WatchConfig, the library manager and the current directory are one per process.
	public class MigrationTests
	{
		/// <summary>
		/// Opens WatchConfig on pDatabase as the GUI and the service do at their start; the library
		/// manager loads the plug-ins in "Libraries" of the current directory.
		/// </summary>
		private static WatchConfig Open(Configuration pDatabase)
		{
			// The file of the stored database settings is named by a hidden (blanked) literal in
			// PersistenceProvider.ConfigurationPath, so the test hands its settings in itself.
			typeof(PersistenceProvider).GetField("HibernateConfiguratorInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, pDatabase);
			// SensorDataRepository keeps the session factory of the first WatchConfig it sees.
			typeof(SensorDataRepository).GetField("mSessionFactory", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(SensorDataRepository.Instance, null);
			return WatchConfig.CreateInstance();
		}

		[Theory]
		[InlineData("SQLite")]
		[InlineData("MariaDB")]
		public void C5_MigratesSensorsActionsDataAndLogIntoAnotherDatabase(string pTarget)
		{
			string lFolder = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
			// No plug-ins: the Network plug-in, the one with a migrater of its own, fails to load under Mono
			// (MEF reads a method of it typed on WPF).
			Directory.CreateDirectory(Path.Combine(lFolder, "Libraries"));
			Environment.CurrentDirectory = lFolder;
			var lSourceDatabase = new ConfigurationSQLite(Path.Combine(lFolder, "source.db"));
			Configuration lTargetDatabase = pTarget == "SQLite"
				? (Configuration)new ConfigurationSQLite(Path.Combine(lFolder, "target.db"))
				: new ConfigurationMySQL { Server = "127.0.0.1", ServerPort = "13306", Database = "serversentinel", Username = "serversentinel", Password = "serversentinel" };

			// The stored database: a sensor with a condition that fires an action, its data and the action log.
			WatchConfig lSource = Open(lSourceDatabase);
			lSource.GroupRepository.Initialize();
			var lAction = new ActionWriteToFile { Name = "log", FilePath = Path.Combine(lFolder, "log.txt") };
			lSource.ActionRepository.Add(lAction);
			var lSensor = new FileSensor { Name = "file", ParentGroup = lSource.GroupRepository.Single(), State = SensorState.Activated, Timestamp = DateTime.Now };
			var lCondition = new ConditionRelation { Name = "not OK", PropertyName = "StatusFlag", Operator = ConditionOperator.NOT_EQUAL, Value = SensorStatus.OK.ToString() };
			lCondition.AssociatedActions.Add(lAction);
			lSensor.Rules.Add(lCondition);
			lSource.SensorRepository.Add(lSensor);
			SensorData lData = lSensor.SensorData;
			lData.CheckTime = DateTime.Now;
			lData.StatusFlag = SensorStatus.WARNING;
			Sensor.PersistCheckResult(lData, true);
			using (NHibernate.ISession lSession = lSource.SessionFactory.OpenSession())
			using (NHibernate.ITransaction lTransaction = lSession.BeginTransaction())
			{
				lSession.Save(new ActionLog { SensorName = "file", ActionName = "log", CreationTime = DateTime.Now });
				lTransaction.Commit();
			}

			// What the form's worker runs with its options (both checked by default).
			var lSteps = new List<DetailedProgress>();
			new MigrationRunner { MigrateActionLogsSelected = true, MigrateSensorDataSelected = true }
				.Migrate(lSourceDatabase, lTargetDatabase, new Recorder(lSteps), new Recorder(new List<DetailedProgress>()));

			// After the migration the GUI restarts on the target: its repositories read the same objects.
			WatchConfig lTarget = Open(lTargetDatabase);
			try
			{
				lTarget.GroupRepository.Initialize();
				lTarget.ActionRepository.Initialize();
				lTarget.SensorRepository.Initialize();
				Assert.Equal(lAction.FilePath, Assert.IsType<ActionWriteToFile>(lTarget.ActionRepository.Single()).FilePath);
				FileSensor lLoaded = Assert.IsType<FileSensor>(lTarget.SensorRepository.Single());
				Assert.Equal(lSensor.Guid, lLoaded.Guid);
				Assert.Equal(lTarget.GroupRepository.Single().Guid, lLoaded.ParentGroup.Guid);
				ConditionRelation lLoadedCondition = Assert.IsType<ConditionRelation>(lLoaded.Rules.Single());
				Assert.Equal(lAction.Guid, lLoadedCondition.AssociatedActions.Single().Guid);
				Assert.Equal(SensorStatus.WARNING, SensorDataRepository.Instance.Get(lLoaded, 10).Single().StatusFlag);
				Assert.Equal("log", ActionLogRepository.Get().Single().ActionName);
				// The form's total progress bar adds up the steps' deltas up to the total it is given.
				Assert.Equal(lSteps.Last().Maximum, lSteps.Sum(pStep => pStep.Delta ?? 0));
			}
			finally
			{
				// The MariaDB database is shared with other tests.
				if (pTarget == "MariaDB")
					lTarget.PersistenceProvider.SchemaDrop();
			}
		}

		/// <summary>Records the reports at once, on the reporting thread.</summary>
		private sealed class Recorder : IProgress<DetailedProgress>
		{
			private readonly List<DetailedProgress> mReports;

			public Recorder(List<DetailedProgress> pReports)
			{
				mReports = pReports;
			}

			public void Report(DetailedProgress pValue)
			{
				mReports.Add(pValue);
			}
		}
	}
}
