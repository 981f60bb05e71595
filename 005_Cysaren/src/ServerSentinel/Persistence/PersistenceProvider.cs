/*
 * Builds and holds the NHibernate setup for the sentinel's database. The constructor fills in a
 * timeout and configures; Configure builds an ExtendedConfiguration from a caller-supplied
 * callback, by-code mappings and hbm files generated from the core and library assemblies, then
 * installs DateTimeGuard listeners. The schema methods run SchemaExport, SchemaUpdate and
 * SchemaValidator against that Configuration. Creating or updating the schema also adds composite
 * indexes to the mapped sensor-data tables through SessionFactory. Static members manage the
 * stored configuration file, its .old backup and a lazily created IConfigureNHibernate shared by
 * all instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Cysaren.DataModel;
using Cysaren.DataModel.DbSettings;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.Exceptions;
using NHibernate.Linq;
using NHibernate.Mapping;
using NHibernate.Mapping.Attributes;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    ///   Provides access to the persistence storage layer
    /// </summary>
    public partial class PersistenceProvider
    {
        #region Static Fields and Constants

        /// <summary>
        /// Fallback timeout of 120 seconds, substituted by the constructor when the caller passes
        /// default(TimeSpan).
        /// </summary>
        private static readonly TimeSpan ConfigurationTimeout = TimeSpan.FromSeconds(120d);
        private static readonly string ConfigurationCachePath = Path.Combine(ApplicationSettings.CommonApplicationDataPath, "");
        private static readonly ILog Logger = LogManager.GetLogger(typeof(PersistenceProvider));
        /// <summary>
        /// Location of the stored configuration file, read through ConfigurationFactory and
        /// rewritten, with a .old backup, by SaveConfiguration.
        /// </summary>
        private static readonly string ConfigurationPathInstance = Path.Combine(ApplicationSettings.CommonApplicationDataConfigurationPath, "");

        #endregion

        #region Fields

        /// <summary>
        /// Supplies the library assemblies scanned by AddMapping and AddResources; AddCaches reads
        /// LibraryManager.Instance instead.
        /// </summary>
        private readonly LibraryManager LibraryManager;

        #endregion

        #region Static Properties

        /// <summary>
        /// Cached configurator, filled on the first read of HibernateConfigurator and replaced by
        /// SaveConfiguration.
        /// </summary>
        private static IConfigureNHibernate HibernateConfiguratorInstance;

        /// <summary>
        ///   Gets the configuration <see cref = "Configuration" />.
        /// </summary>
        /// <value>The configuration.</value>
        public Cysaren.DataModel.Service.ExtendedConfiguration Configuration { get; private set; }

        /// <summary>
        ///   Gets the configuration path.
        /// </summary>
        /// <value>The configuration path.</value>
        public static string ConfigurationPath
        {
            get
            {
                return ConfigurationPathInstance;
            }
        }

        /// <summary>
        ///   Gets the hibernate configurator.
        /// </summary>
        /// <value>The hibernate configurator.</value>
        public static IConfigureNHibernate HibernateConfigurator
        {
            // Created from the configuration file on first access and reused afterwards; no lock
            // guards the check-and-assign.
            get { return HibernateConfiguratorInstance ?? (HibernateConfiguratorInstance = (ConfigurationFactory.CreateConfigurator(PersistenceProvider.ConfigurationPath))); }
        }

        #endregion

        #region Properties

        /// <summary>
        ///   Gets a value indicating whether [database is empty].
        /// </summary>
        /// <value><c>true</c> if [database is empty]; otherwise, <c>false</c>.</value>
        public bool IsDatabaseEmpty
        {
            get
            {
                // Reads ApplicationSettings inside a read-committed transaction and treats a
                // GenericADOException, such as NHibernate raises when the table cannot be queried,
                // as an empty database. A table that exists but holds no rows still yields false,
                // and any other exception type propagates.
                try
                {
                    using (var session = SessionFactory.OpenSession())
                    using (session.BeginTransaction(IsolationLevel.ReadCommitted))
                        session.Query<ApplicationSettings>().ToList();

                    return false;
                }
                catch (GenericADOException)
                {
                    return true;
                }
            }
        }

        /// <summary>
        ///   Gets the session factory.
        /// </summary>
        /// <value>The session factory.</value>
        public ISessionFactory SessionFactory { get; private set; }

        #endregion

        #region Events

        /// <summary>
        ///   Triggered after the database schema has been created.
        /// </summary>
        public static event EventHandler Initialized;

        /// <summary>
        ///   Triggered after the database schema has been created.
        /// </summary>
        public static event EventHandler SchemaCreated;

        #endregion

        #region Constructors

        /// <summary>
        ///   Prevents a default instance of the <see cref = "PersistenceProvider" /> class from being created.
        /// </summary>
        /// <param name = "pLibraryManager">The library manager.</param>
        private PersistenceProvider(LibraryManager pLibraryManager, Action<ExtendedConfiguration> pConfigurator, bool pCreateDefaultContent, bool pForceReconfiguration, TimeSpan pTimeout)
        {
            LibraryManager = pLibraryManager;

            // default(TimeSpan) is zero, so passing TimeSpan.Zero gets the 120 second fallback.
            pTimeout = pTimeout == default(TimeSpan) ? ConfigurationTimeout : pTimeout;

            Configure(pConfigurator, pCreateDefaultContent, pForceReconfiguration, pTimeout);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Delegates entirely to AddCaches, which needs the tables to exist, so it runs after
        /// schema creation or update.
        /// </summary>
        private void CreateIndexes()
        {
            AddCaches();
        }

        private void AddCaches()
        {
            // Union drops duplicates, so an assembly listed twice is scanned once.
            var assemblies = (new List<Assembly>() { GetType().Assembly }).Union(LibraryManager.Instance.LibraryAssemblies);
            var types = assemblies.SelectMany(a => NHibernateUtils.GetLoadableTypes(a).Where(t => t.IsVisible));
            // Only concrete SensorData subclasses that are visible outside their assembly are
            // candidates.
            var query = types.Where(t => !t.IsAbstract && t.IsSubclassOf(typeof(SensorData)));

            // All index statements for all sensor tables share one transaction that is committed
            // once at the end; an exception leaves it uncommitted.
            using (var session = SessionFactory.OpenSession())
                using (var tx = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach (var type in query)
                    {
                        // Sensor data classes without a mapping of their own (no table) get no indexes.
                        var classMapping = Configuration.GetClassMapping(type);
                        if (classMapping == null)
                            continue;
                        var table = classMapping.Table;
                        // Single throws if a mapped sensor table lacks exactly one "CheckTime",
                        // "Id" or "DataOrigin" column, which aborts the whole batch before Commit.
                        var timestampColumn = table.ColumnIterator.Single(c => c.Name.Equals("CheckTime"));
                        var idColumn = table.ColumnIterator.Single(c => c.Name.Equals("Id"));

                        // Every index leads with CheckTime: (CheckTime asc, Id desc), (CheckTime
                        // asc, DataOrigin asc) and (CheckTime asc, DataOrigin asc, Id asc). This
                        // runs on every SchemaUpdate too, so the helper must tolerate indexes that
                        // already exist.
                        session.CreateIndexIfNotExits(table.Name, Tuple.Create(timestampColumn.Name, SortOrder.Ascending), Tuple.Create(idColumn.Name, SortOrder.Descending));

                        // DataOrigin is looked up only after the first index is issued, so a table
                        // lacking it fails partway through, still inside the uncommitted
                        // transaction.
                        var byServiceColumn = table.ColumnIterator.Single(c => c.Name.Equals("DataOrigin"));
                        session.CreateIndexIfNotExits(table.Name, Tuple.Create(timestampColumn.Name, SortOrder.Ascending), Tuple.Create(byServiceColumn.Name, SortOrder.Ascending));
                        session.CreateIndexIfNotExits(table.Name, Tuple.Create(timestampColumn.Name, SortOrder.Ascending), Tuple.Create(byServiceColumn.Name, SortOrder.Ascending), Tuple.Create(idColumn.Name, SortOrder.Ascending));
                    }

                    tx.Commit();
                }
        }

        private void AddMapping()
        {
            var stopwatch = Stopwatch.StartNew();

            var mapper = new ModelMapper();

            // By-code mappings come from the assembly holding Sensor plus each library assembly;
            // only entities added here are compiled into the single mapping passed on below.
            mapper.AddMappingsFromAssembly(typeof(Sensor).Assembly);

            foreach (var libraryAssembly in LibraryManager.LibraryAssemblies)
                mapper.AddMappingsFromAssembly(libraryAssembly);

            Configuration.AddMapping(NHibernateUtils.WithoutEmptyNames(mapper.CompileMappingForAllExplicitlyAddedEntities()));
            Logger.DebugFormat("addmapping: {0} ms", stopwatch.ElapsedMilliseconds);
        }

        private void AddResources()
        {
            var stopWatch = Stopwatch.StartNew();

            var assemblies = new List<Assembly>();
            // Same assembly set as AddMapping, but each contributes attribute-based hbm mappings
            // through a file on disk, so a class can be mapped in either style.
            assemblies.Add(typeof(Sensor).Assembly);
            assemblies.AddRange(LibraryManager.LibraryAssemblies);

            foreach (var assembly in assemblies)
            {
                var mapping = GetExternalMapping(assembly);
                Configuration.AddFile(mapping, ExtendedConfiguration.TypeDefinitionLocation.AssemblyLocalization);
            }

            Logger.DebugFormat("addresources: {0} ms", stopWatch.ElapsedMilliseconds);
        }

        private void Configure(Action<ExtendedConfiguration> pConfigurator, TimeSpan pTimeout)
        {
            var stopWatch = Stopwatch.StartNew();

            // A fresh configuration on each call replaces the previous one, so mappings are never
            // added twice to the same object.
            Configuration = new ExtendedConfiguration(pTimeout);

            // Add configuration data
            pConfigurator(Configuration);

            // Add mappings to configuration
            AddMapping();

            // hbm files are added after the by-code mappings, so both sets are registered before
            // quoting is applied.
            AddResources();

            // Quote table and column names

            Configuration.QuoteTableAndColumns();

            // Assignment replaces any listener arrays set earlier, including by pConfigurator,
            // leaving DateTimeGuard as the only pre-insert and pre-update listener.
            Configuration.EventListeners.PreInsertEventListeners = new NHibernate.Event.IPreInsertEventListener[] { new DateTimeGuard() };
            Configuration.EventListeners.PreUpdateEventListeners = new NHibernate.Event.IPreUpdateEventListener[] { new DateTimeGuard() };

            Logger.DebugFormat("configure: {0} ms", stopWatch.ElapsedMilliseconds);
        }

        private static string GetExternalMapping(Assembly pAssembly)
        {
            var mappingPath = NHibernateUtils.GetMappingPath(pAssembly);

            // An existing file is reused without comparing it to the assembly, so changed
            // attribute mappings are only picked up after the file is deleted.
            if (File.Exists(mappingPath))
                return mappingPath;

            var serializer = HbmSerializer.Default;
            var filename = mappingPath;

            // FileMode.Create creates or truncates the file before serializing, so after a
            // serializer error the file still exists, later runs reuse it, and the path is
            // returned either way.
            using (var stream = new FileStream(filename, FileMode.Create))
            {
                serializer.Serialize(stream, pAssembly);

                if (serializer.Error.Length > 0)
                {
                    Logger.ErrorFormat("could not serialize hbm: {0} {1}", filename, serializer.Error);
                    return filename;
                }

                Logger.InfoFormat("created hbm: {0}", filename);
                return filename;
            }
        }

        /// <summary>
        ///   Create the physical schema.
        /// </summary>
        /// <param name = "pCreateDefaultContent">The create default content.</param>
        public void SchemaCreate( bool pCreateDefaultContent = true )
        {
            Logger.Info( "creating schema..." );

            // Create(false, true) runs the DDL against the database without echoing the script;
            // indexes follow because they need the new tables.
            var export = new SchemaExport( Configuration );
            {
                export.Create( false, true );
                CreateIndexes();
            }

            Logger.Info( "" );

            if( !pCreateDefaultContent )
                return;

            Logger.Info( "creating default content..." );

            // Default content records the application version and saves the group built by
            // SensorGroup.WatchGroupFactory, all in one committed transaction.
            using( var session = SessionFactory.OpenSession() )
            using( session.BeginTransaction( IsolationLevel.ReadCommitted ) )
            {
                session.SetDatabaseVersion( ApplicationSettings.ApplicationVersion );
                var charts = SensorGroup.WatchGroupFactory();

                session.Save( charts );
                session.Transaction.Commit();
            }

            Logger.Info( "schema created." );

            // Both events fire only on the default-content path; the early return above skips
            // them.
            if( SchemaCreated != null )
                SchemaCreated( this, EventArgs.Empty );
            if( Initialized != null )
                Initialized( this, EventArgs.Empty );
        }

        /// <summary>
        ///   Drop the physical schema.
        /// </summary>
        public void SchemaDrop()
        {
            Logger.Info( "dropping schema..." );

            var export = new SchemaExport( Configuration );
            export.Drop( false, true );

            Logger.Info( "schema dropped." );
        }

        /// <summary>
        ///   Update the physical schema.
        /// </summary>
        public void SchemaUpdate()
        {
            Logger.Info( "updating schema..." );

            // Execute(false, true) applies changes without echoing the script; failures are
            // collected in Exceptions instead of being thrown.
            var updateSchema = new SchemaUpdate( Configuration );
            updateSchema.Execute( false, true );

            // Indexes are created before the collected errors are checked, so a failure here
            // throws and the update errors are then never logged.
            CreateIndexes();

            var schemaIsUpdated = !updateSchema.Exceptions.Any();

            if( !schemaIsUpdated )
            {
                foreach( var exception in updateSchema.Exceptions )
                    Logger.Error( "could not update schema", exception );

                // Each collected exception is logged on its own, then all are wrapped in one
                // AggregateException.
                throw new AggregateException( "could not update schema", updateSchema.Exceptions );
            }

            Logger.Info( "schema updated." );
        }

        /// <summary>
        ///   Validate physical schema.
        /// </summary>
        public void SchemaValidate()
        {
            Logger.Info( "validating schema..." );

            var validator = new SchemaValidator( Configuration );
            // Validate throws on a mismatch, so the completion message is logged only when the
            // schema matches the mappings.
            validator.Validate();

            Logger.Info( "schema validated." );
        }

        /// <summary>
        /// Clears the configuration cache.
        /// </summary>
        public static void ClearConfigurationCache()
        {
            if( File.Exists( ConfigurationCachePath ) )
                File.Delete( ConfigurationCachePath );
        }

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="pConfiguration">The configuration.</param>
        public static void SaveConfiguration( Cysaren.DataModel.DbSettings.Configuration pConfiguration )
        {
            try
            {
                // The current file becomes the .old backup. Any older backup is deleted first
                // because File.Move fails when the target exists, so only one generation is kept.
                if (File.Exists(ConfigurationPath))
                {
                    var targetFilename = ConfigurationPath + ".old";

                    if (File.Exists(targetFilename))
                        File.Delete(targetFilename);
                    File.Move(ConfigurationPath, targetFilename);
                }
            }
            catch( Exception e )
            {
                // Backup failures break into an attached debugger and are logged, but the new
                // configuration is still saved below.
                if (Debugger.IsAttached)
                    Debugger.Break();
                Logger.Error("Configuration saving failed", e);
            }

            // After the save, the cached configurator is replaced, so HibernateConfigurator
            // returns the saved object instead of reloading from disk.
            ConfigurationFactory.Save( ConfigurationPath, pConfiguration );
            HibernateConfiguratorInstance = (pConfiguration);
         }
        #endregion
    }
}
