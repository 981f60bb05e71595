using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Metadata;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.SNMP;
using Cysaren.ServerSentinel.SNMP.MIB;
using System.Windows;

namespace Cysaren.ServerSentinel
{
    /// <summary>
    /// Represents the location of this library for the application.
    /// </summary>
    public class NetworkLibrary : LibraryBase
    {
        /// <summary>
        /// The <see cref="Task"/> that holds the MIB loading operation.
        /// </summary>
        private static Task mibLoadingTask;

        /// <summary>
        /// The <see cref="MibRepository"/> in which all MIB-file data is stored.
        /// </summary>
        private static MibRepository mMibRepository;

        /// <summary>
        /// The <see cref="Lazy{T}"/> <see cref="ResourceDictionary"/> used to cache the <see cref="DataTemplate"/>s loaded from this library (typed object, so that the library loads where WPF is missing, as under Mono).
        /// </summary>
        private readonly Lazy<object> _templateResourceDictionaryCache;

        /// <summary>
        /// The location where the application's library can be found on the file-system.
        /// </summary>
        private static readonly string mLibraryPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MIB");

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkLibrary"/> class.
        /// </summary>
        public NetworkLibrary()
        {
            // The dictionary is built on first use and only once even under concurrent callers, so
            // the XAML resource is parsed a single time per instance.
            _templateResourceDictionaryCache = new Lazy<object>(
                () => new ResourceDictionary { Source = new Uri("/Cysaren.ServerSentinel.NetworkLibrary;component/Templates.xaml", UriKind.RelativeOrAbsolute) },
                LazyThreadSafetyMode.ExecutionAndPublication);
        }

        /// <summary>
        /// Gets the <see cref="IXmlConfigurationUpdater"/> instance handling the upgrading the XML configuration for the application.
        /// </summary>
        /// <value>The <see cref="IXmlConfigurationUpdater"/> instance handling the upgrading the XML configuration for the application.</value>
        public override IXmlConfigurationUpdater XmlConfigurationUpdater { get { return new XmlConfigurationTransformer(); } }

        /// <summary>
        /// Gets the <see cref="IDatabaseUpdater"/> instance handling the upgrading of the database for the application.
        /// </summary>
        /// <param name="pPersistenceProvider">The <see cref="PersistenceProvider"/> for the database to migrate.</param>
        /// <returns>The <see cref="IDatabaseUpdater"/> instance handling the upgrading of the database for the application.</returns>
        public override IDatabaseUpdater GetDatabaseUpdater(PersistenceProvider pPersistenceProvider)
        {
            return new SnmpDatabaseUpdaterV4(pPersistenceProvider);
        }
        /// <summary>
        /// Gets the <see cref="IDatabaseMigrater"/> instance handling the upgrading of the database for the application.
        /// </summary>
        /// <value>The <see cref="IDatabaseMigrater"/> instance handling the upgrading the database for the application.</value>
        public override IDatabaseMigrater DatabaseMigrater { get { return new NetworkLibraryDatabaseMigrater(); } }

        /// <summary>
        /// Gets a <see cref="DataTemplate" /> for the specified <see cref="IPropertyMetadata" />.
        /// </summary>
        /// <param name="pPropertyMetadata">The <see cref="IPropertyMetadata" /> for the <see cref="DataTemplate" />.</param>
        /// <returns>The <see cref="DataTemplate" /> for the specified <see cref="IPropertyMetadata" />, or <b>null</b> if there is no known <see cref="DataTemplate" /> for the <see cref="IPropertyMetadata" />.</returns>
        public override object GetDataTemplate(IPropertyMetadata pPropertyMetadata)
        {
            // Every property whose additional settings are SNMP settings gets the same date-time
            // template; any other metadata falls through to the base lookup.
            if (pPropertyMetadata.AdditionalSettings is SnmpSettings)
            {
                // Returns null if the resource exists under this key but is not a DataTemplate.
                return ((ResourceDictionary)_templateResourceDictionaryCache.Value)["snmpDateTimeDataTemplate"] as DataTemplate;
            }

            return base.GetDataTemplate(pPropertyMetadata);
        }

        /// <summary>
        /// Gets the location where the application's library can be found on the file-system.
        /// </summary>
        /// <value>The location where the application's library can be found on the file-system.</value>
        internal static string BaseDirectory { get { return mLibraryPath; } }

        /// <summary>
        /// Gets the <see cref="MibRepository"/>, waiting for the MIB loading operation to complete first.
        /// </summary>
        /// <value>The loaded <see cref="MibRepository"/>.</value>
        internal static MibRepository LoadedMibRepository
        {
            // Blocks the caller until the background load finishes; if OnPersistenceInitialized
            // has not run yet, the task field is null and this getter throws.
            get
            {
                // Checking IsCompleted first skips the wait once loading is done; Wait rethrows a
                // failed load wrapped in an AggregateException on every access.
                if (!mibLoadingTask.IsCompleted)
                {
                    mibLoadingTask.Wait();
                }

                return mMibRepository;
            }
        }

        /// <summary>
        /// Used to perform post-persistence initialization.
        /// </summary>
        /// <param name="pPersistenceProvider">The <see cref="PersistenceProvider"/> for the database.</param>
        protected override void OnPersistenceInitialized(PersistenceProvider pPersistenceProvider)
        {
            // The task and repository are static, so only the first initialization starts a load;
            // later providers reuse the repository bound to the first session factory.
            if (mibLoadingTask == null)
            {
                mMibRepository = new MibRepository(pPersistenceProvider.SessionFactory, new PowerSnmpMibModuleParser());

                // Loading runs on the thread pool so startup does not wait for it; readers
                // synchronize through LoadedMibRepository.
                mibLoadingTask = Task.Run(() => mMibRepository.Initialize());
            }
        }

        /// <summary>
        /// Used to perform post-schema-creation and database migration operations.
        /// </summary>
        /// <param name="pPersistenceProvider">The <see cref="PersistenceProvider"/> for the newly created database.</param>
        protected override void OnSchemaCreated(PersistenceProvider pPersistenceProvider)
        {
            // Every listed file is read eagerly before anything is stored, so a single missing or
            // unreadable file throws here and no module is written.
            var tMibModules = new[]
                                  {
                                      ParseMibModule(Path.Combine(BaseDirectory, "DISMAN-EXPRESSION-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "DISMAN-PING-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "DISMAN-SCHEDULE-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "EtherLike-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "HOST-RESOURCES-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IANAifType-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IANA-RTPROTO-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IF-INVERTED-STACK-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IF-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "INET-ADDRESS-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IP-FORWARD-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IP-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-FLOW-LABEL-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-ICMP-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-TC.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-TCP-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "IPV6-UDP-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-AGENT-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-EXAMPLES-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-EXTEND-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-PASS-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NET-SNMP-VACM-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "NOTIFICATION-LOG-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "SNMP-COMMUNITY-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "SNMP-FRAMEWORK-MIB.mib")),
                                      ParseMibModule(Path.Combine(BaseDirectory, "SNMP-MPD-MIB.mib"))
                                  };


            // A separate repository is used for seeding the new schema; the shared static one is
            // created in OnPersistenceInitialized and is not touched here.
            var tMibRepository = new MibRepository(pPersistenceProvider.SessionFactory, new PowerSnmpMibModuleParser());

            // The second argument is an empty list, so this call only supplies modules and passes
            // none in the other collection.
            tMibRepository.Update(tMibModules, new List<MibModule>());
        }

        /// <summary>
        /// Parses the specified <see cref="MibModule"/>.
        /// </summary>
        /// <param name="pFilePath">The path of the mib module file to parse.</param>
        /// <returns>The file module.</returns>
        private static MibModule ParseMibModule(string pFilePath)
        {
            // The whole file is read into memory; a missing file throws and stops schema seeding.
            string tMibModuleContents = File.ReadAllText(pFilePath);

            return new MibModule(pFilePath, tMibModuleContents);
        }
    }
}
