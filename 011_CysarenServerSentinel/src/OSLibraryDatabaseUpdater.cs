/*
 * Applies the operating-system library's schema and data migrations for one target version.
 * PerformUpdates picks the steps for 4.1 or 4.2. Each 4.2 step opens its own session and
 * transaction and commits on success, so it is kept or lost independently of the others. Dialect
 * checks choose SQL the connected database accepts: SQLite takes a separate path for constraint
 * and column removal, and MySQL needs different string escaping.
 */
namespace Cysaren.ServerSentinel
{
	using System;
	using System.Data;
	using System.Linq;
	using Jam.Diagnostics.Logging;
	using NHibernate;
	using NHibernate.Dialect;
	using Persistence;

	public partial class OSLibraryDatabaseUpdater : CoreDatabaseUpdaterV4, IDatabaseUpdater
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(OSLibraryDatabaseUpdater));
		/// <summary>
		/// This provider is kept for opening the sessions each migration step uses; the base class
		/// receives the same provider.
		/// </summary>
		private readonly PersistenceProvider _persistenceProvider;

		public OSLibraryDatabaseUpdater(PersistenceProvider pPersistenceProvider)
			: base(pPersistenceProvider)
		{
			_persistenceProvider = pPersistenceProvider;
		}


		/// <summary>
		/// The loop body always returns on its first pass, so it runs once. Versions other than 4.1
		/// and 4.2 change nothing.
		/// </summary>
		public void PerformUpdates(Version pVersion)
		{
			while (true)
			{
				if (pVersion == new Version(4, 1))
				{
					_log.Info("Applying operating system library database changes for version 4.1.");
					this.UpdateTo41();
				}

				if (pVersion == new Version(4, 2))
				{
					_log.Info("Applying operating system library database changes for version 4.2.");
					// Order matters for 4.2: the foreign keys on ActionNotificationSms are handled
					// first, then the sensor log lists move to their own table, then host values
					// are rewritten.
					this.UpdateTo42ActionNotificationSms();
					this.UpdateTo42();
					this.UpdateTo42SchemaSplitMachine();
				}

				return;
			}
		}

		private void UpdateTo42ActionNotificationSms()
		{
			using (ISession session = _persistenceProvider.SessionFactory.OpenSession())
			{
				using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					// On SQLite the table is rebuilt through RecreateTable. Other databases drop
					// the foreign keys on the Device column directly.
					if (session.GetDialect() is SQLiteDialect)
					{
						this.RecreateTable(session, "ActionNotificationSms");
					}
					else
					{
						session.DropForeignKeysForColumn("ActionNotificationSms", "Device");
					}

					transaction.Commit();
				}
			}
		}

		private void UpdateTo42()
		{
			using (var session = _persistenceProvider.SessionFactory.OpenStatelessSession())
			{
				using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					// The existence check runs only outside SQLite. A missing column means an
					// earlier run already dropped it, and returning here disposes the transaction
					// uncommitted, which changes nothing. On SQLite the column is kept but nulled
					// below, so a rerun finds no rows to copy.
					if (!(session.GetDialect() is SQLiteDialect) &&
						!session.ExistColumns("WmiEventLogSensor", "TargetInstanceLogFiles"))
					{
						_log.InfoFormat("Skipping migration of WmiEventLogSensor.TargetInstanceLogFiles " +
							"because it is already migrated.");
						return;
					}

					// ToList reads every row before any insert runs, so the read completes before
					// the session issues further statements.
					var waitingLogFileLists = session
						.CreateSQLQuery("SELECT WmiEventSensor_Id, TargetInstanceLogFiles " +
							"FROM WmiEventLogSensor " +
							"WHERE TargetInstanceLogFiles IS NOT null")
						.AddScalar("WmiEventSensor_Id", NHibernateUtil.Int64)
						.AddScalar("TargetInstanceLogFiles", NHibernateUtil.String)
						.List<Object[]>()
						.Select(row => new
						{
							Logs = (string)row[1],
							WmiEventSensor_Id = (long)row[0],
						})
						.ToList();

					foreach (var waitingLogFileList in waitingLogFileLists)
					{
						// Example: "System| Application||" yields "System" and "Application".
						// Empty pieces between separators are dropped before trimming.
						var logFiles = waitingLogFileList.Logs
							.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
							.Select(trimmed => trimmed.Trim());

						foreach (var log in logFiles)
						{
							// Each log name becomes its own row keyed by the sensor's id, so one
							// sensor gets one row per name.
							session
								.CreateSQLQuery("INSERT INTO WmiEventLogSensor_Logs (Id, Log) VALUES (:id, :log)")
								.SetParameter("id", waitingLogFileList.WmiEventSensor_Id)
								.SetParameter("log", log)
								.ExecuteUpdate();
						}
					}

					if (session.GetDialect() is SQLiteDialect)
					{
						session.CreateSQLQuery("UPDATE WmiEventLogSensor SET TargetInstanceLogFiles = null")
							.ExecuteUpdate();
					}
					else
					{
						session.DropColumnIfExists("WmiEventLogSensor", "TargetInstanceLogFiles");
					}

					transaction.Commit();
				}
			}
		}

		private void UpdateTo42SchemaSplitMachine()
		{
			using (var session = _persistenceProvider.SessionFactory.OpenStatelessSession())
			{
				using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
				{
					// These statements strip the two leading backslashes from UNC host values, so
					// "\\server" becomes "server". In the SQL Server and SQLite branches the
					// pattern reaches the database as '\\%', which matches values starting with
					// two backslashes, and SUBSTRING from position 3 keeps up to 255 characters
					// after them.
					if (session.GetDialect() is MsSql2005Dialect)
					{
						session.CreateSQLQuery("UPDATE ActionExecute SET UncHost = SUBSTRING(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE ActionWmi SET UncHost = SUBSTRING(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE ActionWriteEventLog SET UncHost = SUBSTRING(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE WmiSensor SET UncHost = SUBSTRING(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
					}
					else if (session.GetDialect() is SQLiteDialect)
					{
						session.CreateSQLQuery("UPDATE ActionExecute SET UncHost = SUBSTR(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE ActionWmi SET UncHost = SUBSTR(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE ActionWriteEventLog SET UncHost = SUBSTR(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						session.CreateSQLQuery("UPDATE WmiSensor SET UncHost = SUBSTR(UncHost, 3, 255) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
					}
					else
					{
						// MySQL treats a backslash as an escape in string literals and LIKE
						// patterns, so its statements carry doubled backslashes. Both of these
						// branches use TRIM(LEADING ...) to remove leading backslash characters
						// rather than cutting a fixed count.
						if (session.GetDialect() is MySQLDialect)
						{
							session.CreateSQLQuery("UPDATE ActionExecute SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE ActionWmi SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE ActionWriteEventLog SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE WmiSensor SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\\\\\%'").ExecuteUpdate();
						}
						else
						{
							session.CreateSQLQuery("UPDATE ActionExecute SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE ActionWmi SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE ActionWriteEventLog SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
							session.CreateSQLQuery("UPDATE WmiSensor SET UncHost = TRIM(LEADING '\\\\' FROM UncHost) WHERE UncHost LIKE '\\\\%'").ExecuteUpdate();
						}
					}

					// All four tables are updated in one transaction, so if any statement fails
					// before this commit, every table stays unchanged.
					transaction.Commit();
				}
			}
		}
	}
}
