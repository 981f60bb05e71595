/*
 * Builds and holds the process-wide configuration object that links the persistence layer to the
 * repositories. One static instance is kept. CreateInstance builds it on the calling thread.
 * CreateInstanceAsync builds it on a worker thread, and the Instance getter collects the result.
 * CreateEmergencyInstance makes a bare one with no persistence. Building runs Initialize, which
 * loads libraries, registers resource mappings and analyzes types from the core and library
 * assemblies, then creates the PersistenceProvider and the repositories from its session factory.
 * Two events pass sensor data and database operations to whatever handlers subscribed.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;

using System.Net;
using System.Reflection;
using System.Threading.Tasks;

using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.ResourceUtils;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Libraries;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;

using NHibernate;
using NHibernate.Connection;
using Cysaren.DataModel.Database;

namespace Cysaren.DataModel.Service {
  public class WatchConfig : ICoreConfiguration {
    /// <summary>
    /// Set only by CreateInstanceAsync; Instance waits on it while sInstance is still null.
    /// </summary>
    private static Task<WatchConfig> sInstanceTask;
    private IActionRepository mActionRepository;
    private ICredentialRepository mCredentialRepository;
    private IGroupRepository mGroupRepository;
    private IHardwareDeviceRepository mHardwareDeviceRepository;
    private PersistenceProvider mPersistenceProvider;
    private ISensorRepository mSensorRepository;
    private bool mIgnoreCache;
    public const String cUnableToInitiallyConnect =
        "Unable to initially connect to the database (E01346776)";
    public const String cUnableToLoadAdoNetDbDriver =
        "Unable to load the ADO.Net database driver (E01346777)";
    private static readonly ILog sLog = LogManager.GetLogger(typeof(WatchConfig));
    private static readonly object sObjectLock = new object();
    /// <summary>
    /// When true, IsService reports true without looking at the entry assembly.
    /// </summary>
    private static bool sWatchConfigTestEnvironment = false;
    private static WatchConfig sInstance = null;
    private static InstanceFactory sInstanceFactory;
    private bool mIsUnitTest = false;
    private static bool sTestEnvironment = false;
    private static DatabaseLostException sDatabaseLostException;

    public IActionRepository ActionRepository {
      get {
        return mActionRepository;
      }
      private set {
        mActionRepository = value;
      }
    }

    public ICredentialRepository CredentialRepository {
      get {
        return mCredentialRepository;
      }
      private set {
        mCredentialRepository = value;
      }
    }

    public IGroupRepository GroupRepository {
      get {
        return mGroupRepository;
      }
      private set {
        mGroupRepository = value;
      }
    }

    public IHardwareDeviceRepository HardwareDeviceRepository {
      get {
        return mHardwareDeviceRepository;
      }
      private set {
        mHardwareDeviceRepository = value;
      }
    }

    public PersistenceProvider PersistenceProvider {
      get {
        return mPersistenceProvider;
      }
      private set {
        mPersistenceProvider = value;
      }
    }

    public ISensorRepository SensorRepository {
      get {
        return mSensorRepository;
      }
      private set {
        mSensorRepository = value;
      }
    }

    /// <summary>
    /// Works only after Initialize has set PersistenceProvider; on an instance from
    /// CreateEmergencyInstance the provider is null, so reading this throws.
    /// </summary>
    public ExtendedConfiguration CurrentConfiguration {
      get {
        return PersistenceProvider.Configuration;
      }
    }

    public Boolean IgnoreCache {
      get {
        return mIgnoreCache;
      }
      set {
        mIgnoreCache = value;
      }
    }

    public static Boolean IsDebugMode {
      get {
        return false;
      }
    }

    public ISessionFactory SessionFactory {
      get {
        return PersistenceProvider.SessionFactory;
      }
    }

    public static bool WatchConfigTestEnvironment {
      get {
        return sWatchConfigTestEnvironment;
      }
      set {
        sWatchConfigTestEnvironment = value;
      }
    }

    /// <summary>
    /// If no instance is cached yet, the first read waits on the pending async task while holding
    /// sObjectLock. If neither an instance nor a task exists, it throws
    /// WatchConfigCreationException.
    /// </summary>
    public static WatchConfig Instance {
      get {
        Stopwatch lStopwatch;
        lock (sObjectLock) {
          if (sInstance == null) {
            if (sInstanceTask != null) {
              sLog.Debug("Waiting for database configuration...");
              lStopwatch = Stopwatch.StartNew();
              // Task.Result blocks until creation finishes and rethrows a creation failure wrapped
              // in an AggregateException. Caching the result means later reads skip the wait.
              sInstance = sInstanceTask.Result;
              sLog.DebugFormat("Database configured ({0} ms).",
                               lStopwatch.ElapsedMilliseconds);
            }
          }
          if (sInstance == null) {
            throw new WatchConfigCreationException("WatchConfig has not yet been created");
          }
          return sInstance;
        }
      }
      // Assigns directly. Setting null makes the getter fall back to a pending task, if there is
      // one.
      set {
        sInstance = value;
      }
    }

    /// <summary>
    /// Looks only at the cached instance and not at a pending task, so it is false until some
    /// caller has read Instance after async creation.
    /// </summary>
    public static Boolean InstanceAvailable {
      get {
        return sInstance != null;
      }
    }

    /// <summary>
    /// Created on first use unless one was assigned before.
    /// </summary>
    public static InstanceFactory InstanceFactory {
      get {
        if (sInstanceFactory == null) {
          sInstanceFactory = new InstanceFactory();
        }
        return sInstanceFactory;
      }
      set {
        sInstanceFactory = value;
      }
    }

    public Boolean IsUnitTest {
      get {
        return mIsUnitTest;
      }
      set {
        mIsUnitTest = value;
      }
    }

    public static bool TestEnvironment {
      get {
        return sTestEnvironment;
      }
      set {
        sTestEnvironment = value;
      }
    }

    /// <summary>
    /// Case-insensitive name test, e.g. an entry assembly named "Cysaren.ServiceHost" gives true.
    /// GetEntryAssembly can return null under an unmanaged host; the resulting exception is caught
    /// and reported as false.
    /// </summary>
    public static Boolean IsService {
      get {
        if (sWatchConfigTestEnvironment) {
          return true;
        }
        String lEntryAssemblyName = String.Empty;

        try {
          lEntryAssemblyName = Assembly.GetEntryAssembly().GetName().Name;
        }
        catch (Exception) {
          return false; // Assume not a service
        }
        return lEntryAssemblyName.Contains("ServiceHost", StringComparison.OrdinalIgnoreCase);
      }
    }

    public ISynchronizeSession SessionAccess {
      get {
        return PersistenceProvider.HibernateConfigurator.SessionAccess;
      }
    }

    /// <summary>
    /// Logs bitness from the pointer size (8 bytes gives 64) and the working directory. It enables
    /// TLS 1.0, 1.1 and 1.2 process-wide for ServicePointManager connections. It creates no
    /// repositories; Initialize does that.
    /// </summary>
    public WatchConfig() {
      sLog.InfoFormat("Starting WatchConfig. Application is {0} bit.", IntPtr.Size * 8);
      sLog.InfoFormat("Application Directory:  {0}", Environment.CurrentDirectory);
      ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls |
                                             SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
    }

    /// <summary>
    /// Builds a fresh NHibernate connection provider from the current connection properties and
    /// opens one connection just to prove the server is reachable. The using block closes it again
    /// at once. Only DbException becomes false; other failures propagate.
    /// </summary>
    public Boolean CheckConnection() {
      var lPropertyDictionary = CurrentConfiguration.DetermineConnectionProperties();
      var lConnectionProvider = ConnectionProviderFactory.NewConnectionProvider(lPropertyDictionary);

      try {
        using (var lConnection = lConnectionProvider.GetConnection()) {
          sLog.InfoFormat("Database Server Initially Connected:  {0}", lConnection.Database);
        }
        return true;
      }
      catch (DbException lException) {
        sLog.Error("Database connection failed", lException);
        return false;
      }
    }

    /// <summary>
    /// Initializes on the calling thread and overwrites any cached instance without taking
    /// sObjectLock.
    /// </summary>
    public static WatchConfig CreateInstance(bool pClearCache = false) {
      sInstance = CreateInstanceInternal(pClearCache);
      return sInstance;
    }

    /// <summary>
    /// Returns at once. The result is stored only when Instance is next read.
    /// </summary>
    public static void CreateInstanceAsync() {
      sInstanceTask = Task.Run(() => CreateInstanceInternal(false));
    }

    private static WatchConfig CreateInstanceInternal(bool pClearCache = false) {
      if (pClearCache) {
        // Cleared before the constructor and Initialize run, so the clear happens ahead of
        // creating the PersistenceProvider.
        PersistenceProvider.ClearConfigurationCache();
      }
      var lWatchConfig = new WatchConfig();

      lWatchConfig.Initialize();
      return lWatchConfig;
    }

    /// <summary>
    /// All repositories share one session factory. PersistenceProvider must already be set, because
    /// SessionFactory reads it.
    /// </summary>
    private void CreateRepositories() {
      ActionRepository = new ActionRepository(SessionFactory);
      CredentialRepository = new CredentialRepository(SessionFactory);
      GroupRepository = new GroupRepository(SessionFactory);
      SensorRepository = new SensorRepository(SessionFactory);
      HardwareDeviceRepository = new HardwareDeviceRepository(SessionFactory);
    }


    /// <summary>
    /// Order matters: libraries load first because resource configuration and type analysis both
    /// enumerate LibraryManager.Instance.LibraryAssemblies. Repositories come last because they
    /// need the provider's session factory. Passing a provider uses it instead of building one.
    /// </summary>
    public void Initialize(PersistenceProvider pPersistenceProvider = null,
                           Boolean pSkipResourceProviderConfiguration = false) {
      var lLibraryManager = LibraryManager.Instance;
      lLibraryManager.LoadLibraries();

      if (!pSkipResourceProviderConfiguration) {
        ConfigureResourceProvider();
      }
      // The returned type list is not used here.
      AnalyzeUserObjects();

      PersistenceProvider = pPersistenceProvider ??
                            new PersistenceProvider(LibraryManager.Instance, true);

      CreateRepositories();
    }

    /// <summary>
    /// Concatenates the types AnalyzeAssembly returns for the assembly holding Sensor, then for
    /// each library assembly in order. Duplicates are kept.
    /// </summary>
    private static IList<Type> AnalyzeUserObjects() {
      List<Type> lAssemblyTypes;
      var lAllAssemblyTypes = new List<Type>();

      lAssemblyTypes = InstanceFactory.AnalyzeAssembly(typeof(Sensor).Assembly);
      lAllAssemblyTypes.AddRange(lAssemblyTypes);

      foreach (var lAssembly in LibraryManager.Instance.LibraryAssemblies) {
        lAssemblyTypes = InstanceFactory.AnalyzeAssembly(lAssembly);
        lAllAssemblyTypes.AddRange(lAssemblyTypes);
      }
      return lAllAssemblyTypes;
    }

    /// <summary>
    /// Instantiates each concrete type whose direct base class is a constructed
    /// ResourceMapping&lt;T&gt; and registers them all with the default ResourceProvider.
    /// Non-public constructors are allowed. Types that reach ResourceMapping&lt;T&gt; through an
    /// intermediate class don't match, since only BaseType is checked.
    /// </summary>
    public static void ConfigureResourceProvider() {
      var lAssemblies = new List<Assembly>();

      lAssemblies.Add(typeof(Sensor).Assembly);
      lAssemblies.AddRange(LibraryManager.Instance.LibraryAssemblies);

      var lTypeResourceAccessors = lAssemblies //
        .SelectMany(NHibernateUtils.GetLoadableTypes) // Cysaren.dll holds WPF types Mono cannot load
        .Where(i => i.IsAbstract == false && i.BaseType != null) //
        .Where(i => i.BaseType.IsGenericType && i.BaseType.GetGenericTypeDefinition() == typeof(ResourceMapping<>)) //
        .Select(i => Activator.CreateInstance(i, true)).Cast<ITypeResourceAccessor>().ToList();

      ResourceProvider.DefaultInstance.Register(lTypeResourceAccessors);
    }

    /// <summary>
    /// Skips Initialize, so PersistenceProvider and every repository stay null. Any existing
    /// instance is replaced under the lock.
    /// </summary>
    public static WatchConfig CreateEmergencyInstance() {
      lock (sObjectLock) {
        sInstance = new WatchConfig();
      }
      return sInstance;
    }

    /// <summary>
    /// Lazily creates one shared exception object that every caller gets until the setter replaces
    /// it.
    /// </summary>
    public static DatabaseLostException DatabaseConnectionLostObject {
      get {
        if (sDatabaseLostException == null) {
          sDatabaseLostException = new DatabaseLostException();
        }
        return sDatabaseLostException;
      }
      set {
        sDatabaseLostException = value;
      }
    }

    public event EventHandler<DataEventArgs<SensorData>> SaveSensorData;

    public void OnSaveSensorData(SensorData pSensorData) {
      // Copying to a local means a handler removed on another thread between the check and the
      // call can't cause a NullReferenceException. With no subscribers the data is dropped.
      var lLocalEvent = SaveSensorData;

      if (lLocalEvent == null) {
        return;
      }
      lLocalEvent(this, new DataEventArgs<SensorData>(pSensorData));
    }

    public event EventHandler<DataEventArgs<DatabaseOperation>> PerformDatabaseOperation;

    public void OnPerformDatabaseOperation(DatabaseOperation pDatabaseOperation) {
      // Same pattern as OnSaveSensorData: with no subscriber the operation is silently ignored.
      var lLocalEvent = PerformDatabaseOperation;

      if (lLocalEvent == null) {
        return;
      }
      lLocalEvent(this, new DataEventArgs<DatabaseOperation>(pDatabaseOperation));
    }
  }
}
