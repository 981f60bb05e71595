using System;
using System.Collections.Generic;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;

using DbConfiguration = Cysaren.DataModel.DbSettings.Configuration;

namespace Cysaren.ServerSentinel.DatabaseMigration
{
    /// <summary>
    /// Copies the content of one database into another: creates the schema in the target, then runs
    /// the core migrater and the migrater of every loaded library, one after the other.
    /// </summary>
    public class MigrationRunner
    {
        #region Fields

        private static readonly ILog _logger = LogManager.GetLogger(typeof(MigrationRunner));

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the action log is copied.
        /// </summary>
        public bool MigrateActionLogsSelected { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the sensor data are copied.
        /// </summary>
        public bool MigrateSensorDataSelected { get; set; } = true;

        #endregion

        #region Methods

        /// <summary>
        /// Migrates the database <paramref name="pSource"/> into <paramref name="pTarget"/>, whose schema
        /// is created anew; afterwards <see cref="DbConfiguration.SessionFactoryTarget"/> opens sessions
        /// on the target.
        /// </summary>
        /// <param name="pSource">The settings of the database to copy.</param>
        /// <param name="pTarget">The settings of the database to fill.</param>
        /// <param name="pTotalProgress">Progress of the whole migration: one step (Delta 1) per finished part.</param>
        /// <param name="pCurrentProgress">Progress of the part being copied.</param>
        public void Migrate(DbConfiguration pSource, DbConfiguration pTarget, IProgress<DetailedProgress> pTotalProgress, IProgress<DetailedProgress> pCurrentProgress)
        {
            var libraryManager = LibraryManager.Instance;

            _logger.Info("Opening the source database.");
            var source = PersistenceProvider.Create(libraryManager, pSource, false);

            _logger.Info("Creating the schema of the target database.");
            var target = PersistenceProvider.Create(libraryManager, pTarget, false);
            target.SchemaCreate(false);
            DbConfiguration.SessionFactoryTarget = target.SessionFactory;

            var migraters = new List<IDatabaseMigrater>
            {
                new CoreDatabaseMigrater
                {
                    MigrateActionLogs = MigrateActionLogsSelected,
                    MigrateSensorData = MigrateSensorDataSelected
                }
            };
            migraters.AddRange(libraryManager.Libraries
                .Select(pLibrary => pLibrary.DatabaseMigrater)
                .Where(pMigrater => pMigrater != null));

            // Each migrater counts its own steps; they are reported as parts of one total.
            int total = migraters.Sum(pMigrater => pMigrater.StepCount);
            int offset = 0;
            foreach (var migrater in migraters)
            {
                _logger.InfoFormat("Running {0}.", migrater.GetType().Name);
                int start = offset;
                var partProgress = new ReportingProgress(pProgress =>
                    pTotalProgress.Report(new DetailedProgress(start + pProgress.Value, total, pProgress.Description) { Delta = pProgress.Delta ?? 0 }));

                migrater.Initialize(source.SessionFactory, target.SessionFactory);
                migrater.Migrate(partProgress, pCurrentProgress);
                offset += migrater.StepCount;
            }

            _logger.Info("Migration finished.");
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Hands each report on at once, on the reporting thread.
        /// </summary>
        private sealed class ReportingProgress : IProgress<DetailedProgress>
        {
            private readonly Action<DetailedProgress> _report;

            public ReportingProgress(Action<DetailedProgress> pReport)
            {
                _report = pReport;
            }

            public void Report(DetailedProgress pValue)
            {
                _report(pValue);
            }
        }

        #endregion
    }
}
