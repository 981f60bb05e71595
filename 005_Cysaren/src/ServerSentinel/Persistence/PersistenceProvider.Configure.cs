using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Libraries;
using NHibernate;
using NHibernate.Cfg;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    ///   Construction and configuration: the NHibernate configuration is built from the stored
    ///   database settings (or read from the configuration cache) and turned into the session factory.
    /// </summary>
    public partial class PersistenceProvider
    {
        #region Constructors

        /// <summary>
        ///   Initializes a new instance of the <see cref = "PersistenceProvider" /> class on the stored database settings.
        /// </summary>
        /// <param name = "pLibraryManager">The library manager whose assemblies add their mappings.</param>
        /// <param name = "pCreateDefaultContent">if set to <c>true</c> an empty database gets the schema and the default content.</param>
        public PersistenceProvider(LibraryManager pLibraryManager, bool pCreateDefaultContent)
            : this(pLibraryManager, pCreateDefaultContent, false)
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "PersistenceProvider" /> class on the stored database settings.
        /// </summary>
        /// <param name = "pLibraryManager">The library manager whose assemblies add their mappings.</param>
        /// <param name = "pCreateDefaultContent">if set to <c>true</c> an empty database gets the schema and the default content.</param>
        /// <param name = "pForceReconfiguration">if set to <c>true</c> the configuration cache is not read.</param>
        public PersistenceProvider(LibraryManager pLibraryManager, bool pCreateDefaultContent, bool pForceReconfiguration)
            : this(pLibraryManager, pCreateDefaultContent, pForceReconfiguration, default(TimeSpan))
        {
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "PersistenceProvider" /> class on the stored database settings.
        /// </summary>
        /// <param name = "pLibraryManager">The library manager whose assemblies add their mappings.</param>
        /// <param name = "pCreateDefaultContent">if set to <c>true</c> an empty database gets the schema and the default content.</param>
        /// <param name = "pForceReconfiguration">if set to <c>true</c> the configuration cache is not read.</param>
        /// <param name = "pTimeout">The command timeout; zero means the default of 120 seconds.</param>
        public PersistenceProvider(LibraryManager pLibraryManager, bool pCreateDefaultContent, bool pForceReconfiguration, TimeSpan pTimeout)
            : this(pLibraryManager, ApplyDatabaseSettings, pCreateDefaultContent, pForceReconfiguration, pTimeout)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///   Writes the dialect, driver and connection string of the stored database settings
        ///   (<see cref = "HibernateConfigurator" />) into the configuration.
        /// </summary>
        private static void ApplyDatabaseSettings(ExtendedConfiguration pConfiguration)
        {
            var lSettings = (Cysaren.DataModel.DbSettings.Configuration) HibernateConfigurator;

            pConfiguration.SetProperty(NHibernate.Cfg.Environment.Dialect, lSettings.Dialect);
            pConfiguration.SetProperty(NHibernate.Cfg.Environment.ConnectionString, lSettings.ConnectionString);

            // Without a driver NHibernate takes the dialect's default one.
            if (!string.IsNullOrEmpty(lSettings.DriverClass))
                pConfiguration.SetProperty(NHibernate.Cfg.Environment.ConnectionDriver, lSettings.DriverClass);
        }

        /// <summary>
        ///   Reads the configuration from the cache, or builds it and writes the cache; then builds
        ///   the session factory. An empty database gets the schema when <paramref name = "pCreateDefaultContent" />
        ///   is set; on a database that holds the schema <see cref = "Initialized" /> is raised. A database
        ///   that cannot be reached is left for the caller to check.
        /// </summary>
        private void Configure(Action<ExtendedConfiguration> pConfigurator, bool pCreateDefaultContent, bool pForceReconfiguration, TimeSpan pTimeout)
        {
            var lStopWatch = Stopwatch.StartNew();

            if (!pForceReconfiguration && File.Exists(ConfigurationCachePath))
            {
                try
                {
                    Configuration = ExtendedConfiguration.Deserialize(ConfigurationCachePath);
                }
                catch (Exception lException)
                {
                    // A broken or outdated cache is rebuilt below.
                    Logger.Warn("could not read the configuration cache", lException);
                    Configuration = null;
                }
            }

            if (Configuration == null)
            {
                Configure(pConfigurator, pTimeout);

                try
                {
                    Configuration.Serialize(ConfigurationCachePath);
                }
                catch (Exception lException)
                {
                    // The cache only saves time; without it the configuration is built again next time.
                    Logger.Warn("could not write the configuration cache", lException);
                }
            }

            SessionFactory = Configuration.BuildSessionFactory();

            Logger.DebugFormat("session factory: {0} ms", lStopWatch.ElapsedMilliseconds);

            bool lDatabaseEmpty;

            try
            {
                lDatabaseEmpty = IsDatabaseEmpty;
            }
            catch (Exception lException) when (lException is HibernateException || lException is DbException)
            {
                // A database that cannot be reached yet is no reason to fail: the caller checks
                // the connection (WatchConfig.CheckConnection) and retries.
                Logger.Warn("could not check the database schema", lException);
                return;
            }

            if (lDatabaseEmpty)
            {
                if (pCreateDefaultContent)
                    SchemaCreate(true);

                return;
            }

            if (Initialized != null)
                Initialized(this, EventArgs.Empty);
        }

        #endregion
    }
}
