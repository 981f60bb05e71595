using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Applies the database changes that need .NET code: the core updater first, then the updater of
    /// every loaded library, each from the version stored in the database; afterwards the stored
    /// version is set to <see cref="ApplicationSettings.ApplicationVersion"/>.
    /// </summary>
    public class DatabaseUpdater
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger(typeof(DatabaseUpdater));

        private readonly PersistenceProvider _persistenceProvider;
        private readonly LibraryManager _libraryManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseUpdater"/> class.
        /// </summary>
        /// <param name="pPersistenceProvider">The persistence provider of the database to update.</param>
        /// <param name="pLibraryManager">The library manager whose loaded libraries add their updaters.</param>
        public DatabaseUpdater(PersistenceProvider pPersistenceProvider, LibraryManager pLibraryManager)
        {
            _persistenceProvider = pPersistenceProvider ?? throw new ArgumentNullException(nameof(pPersistenceProvider));
            _libraryManager = pLibraryManager ?? throw new ArgumentNullException(nameof(pLibraryManager));
        }

        #endregion

        #region Methods

        /// <summary>
        /// Performs the updates newer than the stored database version; a database already at the
        /// application version (or newer) is left as it is.
        /// </summary>
        public void PerformUpdates()
        {
            Version databaseVersion;
            using (var session = _persistenceProvider.SessionFactory.OpenSession())
            using (session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                databaseVersion = session.GetDatabaseVersion();
            }

            Version applicationVersion = ApplicationSettings.ApplicationVersion;
            if (databaseVersion >= applicationVersion)
            {
                Log.InfoFormat("Database version {0} is up to date.", databaseVersion);
                return;
            }

            Log.InfoFormat("Updating database from version {0} to {1}.", databaseVersion, applicationVersion);

            var updaters = new List<IDatabaseUpdater> { new CoreDatabaseUpdater(_persistenceProvider) };
            updaters.AddRange(_libraryManager.Libraries
                .Select(pLibrary => pLibrary.GetDatabaseUpdater(_persistenceProvider))
                .Where(pUpdater => pUpdater != null));

            foreach (var updater in updaters)
            {
                Log.InfoFormat("Performing updates of {0}.", updater.GetType().Name);
                updater.PerformUpdates(databaseVersion);
            }

            // Written last, so an update that fails is tried again on the next run.
            using (var session = _persistenceProvider.SessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                session.SetDatabaseVersion(applicationVersion);
                transaction.Commit();
            }
        }

        #endregion
    }
}
