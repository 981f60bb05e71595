/*
 * Runs the monitoring program as a Windows service, built as a lazily created singleton. OnStart
 * only records the debug switch and starts a background thread. That thread sets up logging,
 * retries the database until it answers, starts the activated event-based sensors and follows
 * repository changes, starts the Quartz scheduler and the named-pipe host, and then stays in the
 * worker-pool loop until OnStop raises the stopping flag. Data and operation events from the
 * configuration are queued for other code, and queued operations wake that loop early. OnStop
 * undoes the setup: scheduler, worker pool, a final save of all sensor conditions, then the hosts.
 */
namespace Cysaren.ServerSentinel.Service
{
	using System;
	using System.IO;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Security;
	using System.ServiceModel;
	using System.ServiceModel.Channels;
	using System.ServiceProcess;
	using System.Threading;
	using Cysaren.DataModel;
	using Cysaren.DataModel.Database;
	using Cysaren.DataModel.Interfaces;
	using Cysaren.DataModel.Service;
	using Jam.Diagnostics.Logging;
	using Cysaren.ExtensionMethods;
	using Cysaren.ServerSentinel.Conditions;
	using Cysaren.ServerSentinel.Configuration;
	using Cysaren.ServerSentinel.Logging;
	using Cysaren.ServerSentinel.Persistence;
	using Cysaren.ServerSentinel.Sensors;
	using Cysaren.ServerSentinel.Service.Scheduler;
	using Cysaren.ServerSentinel.Service.Scheduler.Quartz;
	using Jam.Shell;
	using Jam.ServiceModel;
	using Jam.ServiceProcess;
	using Cysaren.ServerSentinel.Wcf;
	using NHibernate;

	// --------------------------------------------------------------------------
	public partial class ServerSentinelService : ServiceBase
	{
		// ======================================================================
		[SecurityCritical]
		private ServerSentinelService()
		{
			InitializeComponent();

			// Use the service's location as working directory
			string shortLocationPathName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			// Relative paths then resolve against the assembly's folder instead of the directory
			// the process was started in. If no folder can be derived the constructor throws, and
			// because it runs inside the Lazy factory, every Instance access sees that failure.
			if (!(string.IsNullOrEmpty(shortLocationPathName)))
			{
				Environment.CurrentDirectory = shortLocationPathName;
			}
			else
			{
				throw new ServiceStartException("Unable to configure working directory.");
			}

			ServiceName = "ServerSentinelService";
			// Registered once, since the singleton constructor runs once; the handler only logs
			// and does not keep the process from ending.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
		}

		// ----------------------------------------------------------------------
		public static ServerSentinelService Instance
		{
			get
			{
				// The first access runs the private constructor; every later access returns the
				// same object.
				return instance.Value;
			}
		}

		// ----------------------------------------------------------------------
		private void ServiceWorkerProc()
		{
			// debugMode comes from the /debug argument in OnStart; Launch offers to attach a
			// debugger before any initialization runs.
			if (debugMode)
			{
				System.Diagnostics.Debugger.Launch();
			}

			// Initialize loggers
			LogHelper.InitializeServiceLoggers();

			// Perform initializations
			// Quartz 3 no longer logs through Common.Logging: its LibLog provider finds log4net and the
			// configuration set up by InitializeServiceLoggers by itself, so no adapter is set here.

			ConfigureDatabaseAccess();
			// Needs WatchConfig.Instance, so it must follow ConfigureDatabaseAccess, which returns
			// only after a connection check has succeeded.
			InitializeEventBasedSensors();

			// Created on this worker thread, so a stop during the database retries finds it still
			// null; OnStop checks for that.
			scheduler = new QuartzScheduler();
			scheduler.Initialize();

			ConfigureServerSentinelNamedPipe();
			// Does not return until the stopping flag is set, so it has to be the last step here.
			ConfigureThreadPool();
		}

		// ----------------------------------------------------------------------
		private void InitializeEventBasedSensors()
		{
			// Subscribing first hands all later repository changes to SensorRepository_Changed;
			// the Where then starts only the sensors that are already activated and event-based.
			WatchConfig.Instance.SensorRepository.Changed += SensorRepository_Changed;
			WatchConfig.Instance.SensorRepository.Where(sensor => sensor.State == SensorState.Activated && sensor is IEventbasedSensor).
				ForEach(OnEventbasedSensorAdding);
		}

		// ----------------------------------------------------------------------
		private void ConfigureDatabaseAccess()
		{
			// Loops until a check succeeds, blocking the worker thread while the database is down;
			// each attempt calls CreateInstance(false) anew.
			int attempt = 0;

			while (true)
			{
				attempt++;
				bool connected;
				try
				{
					connected = WatchConfig.CreateInstance(false).CheckConnection();
				}
				catch (Exception ex)
				{
					// Building the session factory already connects (NHibernate reads the database's
					// keywords), so an unreachable database can throw here; it counts as a failed attempt.
					logger.Error("Unable to set up the database access.", ex);
					connected = false;
				}

				if (connected)
				{
					break;
				}

				// The delay grows with the attempt count: attempts 1 and 2 wait 5 seconds and 3 to
				// 9 wait one minute. From 10 on both conditions hold and the later one wins,
				// giving 10 minutes; for example, a failed attempt 4 waits one minute.
				TimeSpan retryDelay = TimeSpan.FromSeconds(5);

				if (attempt >= 3)
				{
					retryDelay = TimeSpan.FromMinutes(1);
				}

				if (attempt >= 10)
				{
					retryDelay = TimeSpan.FromMinutes(10);
				}

				logger.ErrorFormat("Unable to connect to the database. Will retry to connect in {0}.", retryDelay.ToString(1, false, false));
				Thread.Sleep(retryDelay);
			}

			// Attached only after a check has succeeded on the current instance.
			WatchConfig.Instance.SaveSensorData += WatchConfig_SaveSensorData;
			WatchConfig.Instance.PerformDatabaseOperation += WatchConfig_PerformDatabaseOperation;
		}

		// ----------------------------------------------------------------------
		private void OnEventbasedSensorAdding(Sensor sensor)
		{
			logger.InfoFormat("Starting event-based sensor '{0}'.", sensor.Name);
			// Only sensors whose LifetimeInitialize returns true enter eventSensors, so a failed
			// sensor is neither tracked nor later destructed; Dictionary.Add throws if the Guid is
			// already present.
			if (sensor.LifetimeInitialize())
			{
				eventSensors.Add(sensor.Guid, sensor);
			}
			else
			{
				logger.ErrorFormat("Could not initialize sensor '{0}' of type '{1}'.", sensor.Name, sensor.GetType().Name);
			}
		}

		// ----------------------------------------------------------------------
		private void OnEventbasedSensorRemoving(Sensor sensor)
		{
			logger.InfoFormat("Stopping event-based sensor '{0}'.", sensor.Name);
			// GetOrDefault yields null for a sensor that never started or failed to initialize, so
			// the destruct is skipped; Remove on a missing key does nothing.
			eventSensors.GetOrDefault(sensor.Guid, null)?.LifetimeDestruct();
			eventSensors.Remove(sensor.Guid);
		}

		// ----------------------------------------------------------------------
		private void SensorRepository_Changed(object sender, SensorRepositoryChangedEventArgs e)
		{
			// Only event-based items of the change are handled; the rest are skipped.
			foreach (Sensor sensor in
				e.Items.Where(sensor => sensor is IEventbasedSensor))
			{
				switch (e.Action)
				{
					// New sensor
					case RepositoryChangedAction.Add:

						logger.InfoFormat("New event-based sensor '{0}' was added.", sensor.Name);

						// Start sensor if it is running
						if (sensor.State == SensorState.Activated)
						{
							OnEventbasedSensorAdding(sensor);
						}

						break;

					// Changed sensor
					case RepositoryChangedAction.Update:

						logger.InfoFormat("Event-based sensor '{0}' was changed.", sensor.Name);

						// Stop sensor and restart it if running
						OnEventbasedSensorRemoving(sensor);

						// An update always stops the old instance first, so a sensor switched away
						// from Activated ends up stopped, and one still activated is started again
						// through OnEventbasedSensorAdding.
						if (sensor.State == SensorState.Activated)
						{
							OnEventbasedSensorAdding(sensor);
						}

						break;

					// Removed sensor
					case RepositoryChangedAction.Delete:

						logger.InfoFormat("Event-based sensor '{0}' was deleted.", sensor.Name);
						OnEventbasedSensorRemoving(sensor);
						break;
				}
			}
		}

		// ----------------------------------------------------------------------
		protected override void OnStart(string[] args)
		{
			// Check if command line contains debug parameter
			if (args.Any(s => s.Equals(DebugModeParameter, StringComparison.OrdinalIgnoreCase)))
			{
				// The comparison ignores case; the flag is read later by the worker thread started
				// below.
				debugMode = true;
			}

			// Allow service process to finish initializations
			Thread.Sleep(150);

			// Create service worker thread and return immediately, since OnStart() needs to finish quickly
			// (a background thread: a stopped service's process ends also while it still retries the database connection)
			new Thread(new ThreadStart(ServiceWorkerProc)) { IsBackground = true }.Start();
		}

		// ----------------------------------------------------------------------
		protected override void OnStop()
		{
			// Shut down scheduler
			scheduler?.Shutdown();

			// The worker loop in ConfigureThreadPool checks the flag after each wait or
			// reconnection pause and leaves.
			IsStopping = true;

			// Stop thread pool
			WorkerThreadPool.Instance.TerminateProcessing(false);

			// The pool first gets a non-forced stop and up to 20000 for WaitFinish; only if it has
			// not finished by then is processing terminated forcibly.
			if (!WorkerThreadPool.Instance.WaitFinish(20000))
			{
				WorkerThreadPool.Instance.TerminateProcessing(true);
			}

			// Runs after the worker pool has stopped, so no worker writes conditions while they
			// are saved here. A service stopped while it still retries the database has nothing to save.
			if (WatchConfig.InstanceAvailable)
				PerformRetrospectiveArchiving();
			ServiceHostManager.Instance.StopHost();
			// The configuration test host is stopped with the agent master, so a stop frees both ports.
			serverSentinelNamedPipeService?.CloseSafely();
			// Cleared so that Dispose, which closes a non-null pipe host, does not close it again.
			serverSentinelNamedPipeService = null;

			logger.InfoFormat("{0} stopped gracefully", "ServerSentinelService");
		}

		// ----------------------------------------------------------------------
		private void ConfigureThreadPool()
		{
			// These settings are applied before StartProcessing; MaxBusyTime is 30 * 60 * 1000 =
			// 1,800,000.
			WorkerThreadPool.InstanceInitializesCOM = false;

			WorkerThreadPool.Instance.MaxBusyTime = 30 * 60 * 1000;
			WorkerThreadPool.Instance.MaxWorkerThreads = 50;
			WorkerThreadPool.Instance.StartProcessing();

			// Each pass logs the pool state, handles a lost database connection and then waits for
			// the interval or a signal, until stopping.
			while (true)
			{
				// Log current pool settings
				logger.DebugFormat("WorkerThreadPool:" + Environment.NewLine +
					"\tMaxBusyTime: {0}" + Environment.NewLine +
					"\tMaxCpuUsage: {1}" + Environment.NewLine +
					"\tMaxIdleTime: {2}" + Environment.NewLine +
					"\tMaxWorkerThreads: {3}" + Environment.NewLine +
					"\tMinWorkerThreads: {4}" + Environment.NewLine +
					"\tQueryCpuUsage: {5}" + Environment.NewLine +
					"\tQueueLength: {6}" + Environment.NewLine +
					"\tUseLIFO: {7}" + Environment.NewLine +
					"\tWorkerItemsCount: {8}" + Environment.NewLine,

					WorkerThreadPool.Instance.MaxBusyTime,
					WorkerThreadPool.Instance.MaxCpuUsage,
					WorkerThreadPool.Instance.MaxIdleTime,
					WorkerThreadPool.Instance.MaxWorkerThreads,
					WorkerThreadPool.Instance.MinWorkerThreads,
					WorkerThreadPool.Instance.QueryCpuUsage,
					WorkerThreadPool.Instance.QueueLength,
					WorkerThreadPool.Instance.UseLIFO,
					WorkerThreadPool.Instance.WorkItemsCount);

				// Check DB connection
				if (WatchConfig.DatabaseConnectionLostObject.ConnectionLost)
				{
					// The flag is cleared before the handler runs and set again only if the error
					// remains. In that case the loop pauses
					// MaxTotalDatabaseConnectionWaitingTimeMs (5000 ms), leaves if stopping, and
					// otherwise skips the interval wait and checks again.
					WatchConfig.DatabaseConnectionLostObject.ConnectionLost = false;
					DBConnectionErrorData errorData = ExceptionHandler.HandleDatabaseConnectionError(false);

					if (errorData.ErrorOccured)
					{
						WatchConfig.DatabaseConnectionLostObject.ConnectionLost = true;
						Thread.Sleep(MaxTotalDatabaseConnectionWaitingTimeMs);

						if (isStopping)
						{
							break;
						}

						continue;
					}
				}

				// threadWaitHandle starts signaled, so the first wait returns at once, and as an
				// AutoResetEvent it resets after each wake. A NullReferenceException from reading
				// ThreadInterval is logged, and that pass goes on without waiting.
				try
				{
					// Wait for service specified time
					if (threadWaitHandle.WaitOne(Settings.Service.General.ThreadInterval, false))
					{
						logger.Debug("Service was signalled, immediately performing operations");
					}
				}
				catch (System.NullReferenceException ex)
				{
					logger.Warn("Exception while accessing ThreadInterval setting.", ex);
				}

				// Check for service termination
				if (isStopping)
				{
					break;
				}
			}
		}

		// ----------------------------------------------------------------------
		private static void PerformRetrospectiveArchiving()
		{
			// A stateless session writes straight through without a session cache; all conditions
			// of all sensors go out in one transaction, committed only after every Update has run.
			var session = WatchConfig.Instance.SessionFactory.OpenStatelessSession();

			using (session)
			using (var transaction = session.BeginTransaction())
			{
				// Update all conditions of all sensors
				foreach (var condition in
						WatchConfig.Instance.SensorRepository.SelectMany(sensor => sensor.Rules))
				{
					session.Update(condition);
				}

				transaction.Commit();
			}
		}

		// ----------------------------------------------------------------------
		private void WatchConfig_SaveSensorData(object sender, DataEventArgs<SensorData> e)
		{
			// ConcurrentQueue lets these events arrive on any thread without a lock; the queue is
			// read elsewhere through SensorDataQueue.
			sensorDataQueue.Enqueue(e.Data);
		}

		// ----------------------------------------------------------------------
		private void WatchConfig_PerformDatabaseOperation(object sender, DataEventArgs<DatabaseOperation> e)
		{
			// The lock is the list itself, and PendingOperations returns this same list, so
			// readers have to lock the same object to stay consistent with this writer.
			lock (databaseOperations)
			{
				databaseOperations.Add(e.Data);
			}

			// Inform worker thread
			if (!isStopping || !threadWaitHandle.SafeWaitHandle.IsClosed)
			{
				// Wakes the ConfigureThreadPool loop before its interval ends; the call is skipped
				// only when stopping and the handle is already closed.
				threadWaitHandle.Set();
			}
		}

		// ----------------------------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			// OnStop sets the pipe host to null, so after a stop only the wait handle and
			// components are closed here.
			if (disposing)
			{
				// Dispose managed resources.
				if (threadWaitHandle != null)
				{
					threadWaitHandle.Close();
				}

				if (serverSentinelNamedPipeService != null)
				{
					((CommunicationObject)serverSentinelNamedPipeService).Close();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		// ----------------------------------------------------------------------
		private void InitializeComponent()
		{
		}

		#region Private Members

		// ----------------------------------------------------------------------
		private static readonly ILog logger = LogManager.GetLogger(typeof(ServerSentinelService));
		/// <summary>
		/// Matched against the start arguments in OnStart, ignoring case.
		/// </summary>
		private const string DebugModeParameter = "/debug";
		private ServiceHost<ConfigTestService> serverSentinelNamedPipeService;
		private bool debugMode;
		private IScheduler scheduler;
		private bool isStopping;
		private IContainer components;

		/// <summary>
		/// Lazy runs the private constructor once, on first access; in its default thread-safety
		/// mode an exception from the constructor is cached and thrown again on each access.
		/// </summary>
		private static readonly Lazy<ServerSentinelService> instance =
			 new Lazy<ServerSentinelService>(() => new ServerSentinelService());

		// ----------------------------------------------------------------------
		private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			EventLog.WriteEntry(string.Format(CultureInfo.InvariantCulture,
				 Resource.UnhandledExceptionInService0,
				 e.ExceptionObject), EventLogEntryType.Error);

			// If ExceptionObject is not an Exception, the cast gives null and only the event log
			// entry carries its text.
			logger.Error("Unhandled Exception in Service", e.ExceptionObject as Exception);
		}

		private static int MaxTotalDatabaseConnectionWaitingTimeMs
		{
			get
			{
				// Pause in milliseconds between checks while the database connection stays lost.
				return 5000;
			}
		}

		/// <summary>
		/// Only OnStop sets this; the worker loop and the operation handler read the field
		/// directly.
		/// </summary>
		private bool IsStopping
		{
			get
			{
				return isStopping;
			}
			set
			{
				isStopping = value;
			}
		}

		// --------------------------------------------------------------------------
		private readonly AutoResetEvent threadWaitHandle = new AutoResetEvent(true);
		/// <summary>
		/// Filled by WatchConfig_PerformDatabaseOperation under a lock on the list itself, and
		/// shared through PendingOperations.
		/// </summary>
		private readonly List<DatabaseOperation> databaseOperations = new List<DatabaseOperation>();

		// ----------------------------------------------------------------------
		private readonly IDictionary<Guid, Sensor> eventSensors =
			 new Dictionary<Guid, Sensor>();

		/// <summary>
		/// Filled by WatchConfig_SaveSensorData and read elsewhere through SensorDataQueue.
		/// </summary>
		private readonly ConcurrentQueue<SensorData> sensorDataQueue = new ConcurrentQueue<SensorData>();

		#endregion Private Members

		#region Internal Members

		internal ConcurrentQueue<SensorData> SensorDataQueue { get { return sensorDataQueue; } }
		internal List<DatabaseOperation> PendingOperations { get { return databaseOperations; } }

		/// <summary>
		/// Runs the service outside the service control manager through the same OnStart, which
		/// returns while setup continues on the background thread; StopFromConsole calls OnStop in
		/// the same way.
		/// </summary>
		internal void StartFromConsole(string[] args)
		{
			OnStart(args);
		}

		internal void StopFromConsole()
		{
			OnStop();
		}

		#endregion Internal Members
	}
} // namespace Jam.ServerSentinel.Service
