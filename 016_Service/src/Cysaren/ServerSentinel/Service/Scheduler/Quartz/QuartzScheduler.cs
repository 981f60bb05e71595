/*
 * Runs the service's recurring work on an in-memory Quartz scheduler: fixed maintenance and core
 * jobs, plus one job per sensor. Initialize creates and starts the scheduler, schedules the fixed
 * jobs, schedules activated sensors, and gives paused sensors a one-shot reactivation job. It then
 * subscribes to the sensor repository's Changed event so sensor jobs follow later adds, deletes
 * and updates. Each sensor's job is keyed by its Id in the Sensors group, whether it is a
 * SensorJob or a ReactivateJob. Quartz's async calls are all blocked on, so every method here
 * completes synchronously.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Collections.Specialized;
using Quartz;
using System.Collections.Generic;
using Quartz.Impl;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.ServerSentinel.Persistence;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
	public class QuartzScheduler : IScheduler
	{
		/// <summary>
		/// Each fixed job and its trigger share one name and group below, so a Quartz JobKey and
		/// TriggerKey built from these constants are unique within the scheduler.
		/// </summary>
		private static readonly ILog _Logger = LogManager.GetLogger(typeof(QuartzScheduler));
		private const string _GroupCore = "Core";
		private const string _GroupMaintenance = "Maintenance";
		private const string _GroupSensors = "Sensors";
		private const string _JobActionLogPurge = "ActionLogPurge";
		private const string _JobDeleteOldSensors = "DeleteOldSensors";
		private const string _JobIdentifyChanges = "IdentifyChanges";
		private const string _JobMemoryLeakCheck = "MemoryLeakCheck";
		private const string _JobPendingDatabaseOperation = "PendingDatabaseOperation";
		private const string _JobSaveSensorData = "SaveSensorData";
		private const string _JobSensorDataPurge = "SensorDataPurge";
		/// <summary>
		/// Appended to a sensor Id to name its reactivation trigger, keeping it apart from the
		/// per-trigger names built in _CreateTrigger.
		/// </summary>
		private const string _JobTriggerReactivate = "Reactivate";

		/// <summary>
		/// Assigned only by _CreateScheduler, so Initialize must run before Shutdown or any
		/// repository change reaches the handler.
		/// </summary>
		private global::Quartz.IScheduler _Scheduler;

		#region IScheduler Members

		/// <summary>
		/// Initializes the scheduler.
		/// </summary>
		public void Initialize()
		{
			// The scheduler must be assigned before _ConfigureScheduler, because every scheduling
			// call goes through _Scheduler.
			this._CreateScheduler();
			this._ConfigureScheduler();
		}

		/// <summary>
		/// Creates the quartz scheduler.
		/// </summary>
		private void _CreateScheduler()
		{
			// Caps how many jobs, sensor jobs included, can execute at the same time.
			Int32 threadCount = 100;
			// A trigger firing more than 60000 ms late counts as a misfire and follows its misfire
			// instruction. RAMJobStore keeps nothing across restarts, which is why
			// _ConfigureScheduler rebuilds every job on each start.
			NameValueCollection properties = new NameValueCollection {
				{ "quartz.jobStore.misfireThreshold", "60000" },
				{ "quartz.scheduler.instanceName", "Scheduler" },
				{ "quartz.jobStore.type", "Quartz.Simpl.RAMJobStore, Quartz" },
				{ "quartz.threadPool.type", "Quartz.Simpl.SimpleThreadPool, Quartz" },
				{ "quartz.threadPool.threadCount", threadCount.ToString(CultureInfo.InvariantCulture) },
				{ "quartz.threadPool.threadPriority", "Normal" }
			};

			StdSchedulerFactory schedulerFactory = new StdSchedulerFactory(properties);
			// GetScheduler and Start return tasks; waiting on them keeps Initialize synchronous
			// for its caller.
			this._Scheduler = schedulerFactory.GetScheduler().GetAwaiter().GetResult();
			this._Scheduler.Start().GetAwaiter().GetResult();
		}

		/// <summary>
		/// Configures the scheduler.
		/// </summary>
		private void _ConfigureScheduler()
		{
			// The memory leak check and the core jobs are always scheduled; the two purge jobs
			// depend on settings.
			this._ScheduleMemoryLeakCheckJob();

			// A zero or negative interval disables the action log purge. Any positive value only
			// enables it, since the job itself runs on a fixed daily cron.
			if (ApplicationSettings.ActionLogPurgeInterval > 0)
				this._ScheduleActionLogPurgeJob();

			// Zero or negative days disables sensor data purging.
			if (Settings.Database.PurgeOlderThanXDays > 0)
				this._ScheduleSensorDataPurgeJob();

			this._ScheduleDeleteSensorsJob();
			this._ScheduleSaveSensorDataJob();
			this._SchedulePendingDatabaseOperationsJob();
			this._ScheduleIdentifyChangesJob();
			// Sensors that are active at startup get their jobs here. Sensors paused at startup get
			// a reactivation job at PausedUntilUtc, as when they are added.
			this._ScheduleSensorJob(WatchConfig.Instance.SensorRepository.Where(as_ => as_.State == SensorState.Activated));
			// Each paused sensor must have PausedUntilUtc set, because _RescheduleSensorJob reads
			// its Value.
			WatchConfig.Instance.SensorRepository.Where(as_ => as_.State == SensorState.Paused).ForEach(this._RescheduleSensorJob);

			// Only changes raised after this subscription are handled; the initial scheduling
			// above covers the repository's state at startup.
			WatchConfig.Instance.SensorRepository.Changed += this._OnMonitoringGroupRepositoryChanged;
		}

		private void _OnMonitoringGroupRepositoryChanged(object sender, SensorRepositoryChangedEventArgs e)
		{
			RepositoryChangedAction action = e.Action;
			switch (action)
			{
				case RepositoryChangedAction.Add:
					// Event based sensors are excluded here and again in _ScheduleSensorJob, so
					// added ones never get a polling job.
					Sensor[] activeSensorsInList = e.Items.Where(as_ => as_.IsNotInstanceOf<IEventbasedSensor>() && as_.State == SensorState.Activated).ToArray();
					foreach (Sensor sensor in activeSensorsInList)
					{
						_Logger.InfoFormat("Scheduling sensor '{0}' because it was added and is active.", sensor.Name);
						this._ScheduleSensorJob(sensor);
					}

					// Paused sensors get a reactivation job even when they are event based.
					Sensor[] pausedSensorsInList = e.Items.Where(as_ => as_.State == SensorState.Paused).ToArray();
					foreach (Sensor sensor in pausedSensorsInList)
					{
						_Logger.InfoFormat("Postponing sensor '{0}' until {1} because it is paused.", sensor.Name, sensor.PausedUntilUtc);
						this._RescheduleSensorJob(sensor);
					}

					break;
				case RepositoryChangedAction.Delete:
					foreach (Sensor sensor in e.Items)
					{
						_Logger.InfoFormat("Unscheduling sensor '{0}' because it was deleted.", sensor.Name);
						// Deleting the job also removes all its triggers. Because SensorJob and
						// ReactivateJob share the sensor's key, this clears whichever one exists.
						this._Scheduler.DeleteJob(_CreateJobKey(sensor)).GetAwaiter().GetResult();
					}

					break;
				case RepositoryChangedAction.Update:
					foreach (Sensor sensor in e.Items)
					{
						_Logger.InfoFormat("Rescheduling sensor '{0}' because it has changed.", sensor.Name);
						// The old job is deleted first because _RescheduleSensorJob schedules
						// without replace, and an existing job with the same key would make that
						// call fail. Deleting also stops a sensor that is now neither active nor
						// paused.
						this._Scheduler.DeleteJob(_CreateJobKey(sensor)).GetAwaiter().GetResult();

						if (sensor.IsNotInstanceOf<IEventbasedSensor>())
						{
							if (sensor.State == SensorState.Activated)
								this._ScheduleSensorJob(sensor);
						}

						if (sensor.State == SensorState.Paused)
							this._RescheduleSensorJob(sensor);
					}

					break;
				default:
					// Any other action leaves the scheduled jobs unchanged.
					return;
			}
		}

		/// <summary>
		/// Shuts the scheduler down and destructs the event based sensors.
		/// </summary>
		public void Shutdown()
		{
			// Shutdown(true) waits for executing jobs to finish before event based sensors are
			// destructed.
			this._Scheduler.Shutdown(true).GetAwaiter().GetResult();
			WatchConfig.Instance.SensorRepository.Where(as_ => as_ is IEventbasedSensor).ForEach(as_ => as_.LifetimeDestruct());
		}
		#endregion

		/// <summary>
		/// Schedule the action log purge job.
		/// </summary>
		private void _ScheduleActionLogPurgeJob()
		{
			JobKey jobKey = (new JobKey(_JobActionLogPurge, _GroupMaintenance));
			IJobDetail purgeActionLogJob = JobBuilder.Create<ActionLogPurgeJob>().WithIdentity(jobKey).Build();

			// The cron fields are seconds, minutes and hours, so this fires daily at midnight. On
			// a misfire, the trigger fires once immediately and then keeps its normal schedule.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(purgeActionLogJob)
				.WithIdentity(_JobActionLogPurge, _GroupMaintenance)
				.WithCronSchedule("0 0 0 * * ?",
					x => x.WithMisfireHandlingInstructionFireAndProceed())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(purgeActionLogJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the old sensors job.
		/// </summary>
		private void _ScheduleDeleteSensorsJob()
		{
			JobKey jobKey = (new JobKey(_JobDeleteOldSensors, _GroupMaintenance));
			IJobDetail deleteSensorsJob = JobBuilder.Create<DeleteSensorsJob>().WithIdentity(jobKey).Build();

			// Fires daily at 03:00, using the same misfire handling as the other daily jobs.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(deleteSensorsJob)
				.WithIdentity(_JobDeleteOldSensors, _GroupMaintenance)
				.WithCronSchedule("0 0 3 * * ?",
					x => x.WithMisfireHandlingInstructionFireAndProceed())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(deleteSensorsJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the identify changes job.
		/// </summary>
		private void _ScheduleIdentifyChangesJob()
		{
			JobKey jobKey = (new JobKey(_JobIdentifyChanges, _GroupCore));
			IJobDetail identifyChangesJob = JobBuilder.Create<IdentifyChangesJob>().WithIdentity(jobKey).Build();

			// This trigger omits ForJob; ScheduleJob(job, trigger) links it to the job. It fires
			// every 2 seconds, and a misfire fires now without changing the endless repeat.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.WithIdentity(_JobIdentifyChanges, _GroupCore)
				.WithSimpleSchedule(x => x.WithIntervalInSeconds(2).RepeatForever().WithMisfireHandlingInstructionNowWithExistingCount())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(identifyChangesJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the memory leak job.
		/// </summary>
		private void _ScheduleMemoryLeakCheckJob()
		{
			JobKey jobKey = (new JobKey(_JobMemoryLeakCheck, _GroupMaintenance));
			IJobDetail memoryLeakJob = JobBuilder.Create<MemoryLeakJob>().WithIdentity(jobKey).Build();

			// Fires every 5 minutes from startup.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(memoryLeakJob)
				.WithIdentity(_JobMemoryLeakCheck, _GroupMaintenance)
				.WithSimpleSchedule(x => x.WithIntervalInMinutes(5).RepeatForever().WithMisfireHandlingInstructionNowWithExistingCount())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(memoryLeakJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the pending database operations.
		/// </summary>
		private void _SchedulePendingDatabaseOperationsJob()
		{
			JobKey jobKey = (new JobKey(_JobPendingDatabaseOperation, _GroupCore));
			IJobDetail dbOperationsJob = JobBuilder.Create<PendingDatabaseOperationsJob>().WithIdentity(jobKey).Build();

			// Fires every 5 seconds from startup.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(dbOperationsJob)
				.WithIdentity(_JobPendingDatabaseOperation, _GroupCore)
				.WithSimpleSchedule(x => x.WithIntervalInSeconds(5).RepeatForever().WithMisfireHandlingInstructionNowWithExistingCount())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(dbOperationsJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the pending reactivation of a sensor.
		/// </summary>
		/// <param name="sensor">The sensor to reactivate.</param>
		private void _RescheduleSensorJob(Sensor sensor)
		{
			// For a sensor with Id 42, the trigger is named "42Reactivate" in the Sensors group.
			TriggerKey triggerKey = new TriggerKey(sensor.Id.ToString(CultureInfo.InvariantCulture) + _JobTriggerReactivate, _GroupSensors);
			// Uses the same job key as the sensor's SensorJob, so a sensor never has both a
			// reactivation job and a polling job. The Guid is stored under the
			// SensorJob.SensorGuid entry.
			IJobDetail reactivateJob = JobBuilder.Create<ReactivateJob>().WithIdentity(_CreateJobKey(sensor))
				.AddJobData<SensorJob>(x => x.SensorGuid, sensor.Guid).Build();

			// There is no schedule, so the trigger fires once at PausedUntilUtc.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(_CreateJobKey(sensor))
				.WithIdentity(triggerKey)
				.StartAt((sensor.PausedUntilUtc.Value))
				.Build();

			this._Scheduler.ScheduleJob(reactivateJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the save sensor data job.
		/// </summary>
		private void _ScheduleSaveSensorDataJob()
		{
			JobKey jobKey = (new JobKey(_JobSaveSensorData, _GroupCore));
			IJobDetail saveSensorDataJob = JobBuilder.Create<SaveSensorDataJob>().WithIdentity(jobKey).Build();

			// Fires every 5 seconds from startup.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(saveSensorDataJob)
				.WithIdentity(_JobSaveSensorData, _GroupCore)
				.WithSimpleSchedule(x => x.WithIntervalInSeconds(5).RepeatForever().WithMisfireHandlingInstructionNowWithExistingCount())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(saveSensorDataJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule the sensor data purge job
		/// </summary>
		private void _ScheduleSensorDataPurgeJob()
		{
			JobKey jobKey = (new JobKey(_JobSensorDataPurge, _GroupMaintenance));
			IJobDetail sensorDataPurgeJob = JobBuilder.Create<SensorDataPurgeJob>().WithIdentity(jobKey).Build();

			// Fires at midnight daily, alongside the action log purge.
			global::Quartz.ITrigger trigger = TriggerBuilder.Create()
				.ForJob(sensorDataPurgeJob)
				.WithIdentity(_JobSensorDataPurge, _GroupMaintenance)
				.WithCronSchedule("0 0 0 * * ?",
					x => x.WithMisfireHandlingInstructionFireAndProceed())
				.StartNow()
				.Build();

			this._Scheduler.ScheduleJob(sensorDataPurgeJob, trigger).GetAwaiter().GetResult();
		}

		/// <summary>
		/// Schedule a single sensor.
		/// </summary>
		/// <param name="sensor">The sensor to schedule.</param>
		private void _ScheduleSensorJob(Sensor sensor)
		{
			// Wraps the single sensor so one path builds all sensor jobs.
			this._ScheduleSensorJob(new[] { sensor });
		}

		/// <summary>
		/// Schedule many sensors. Event based sensors are skipped.
		/// </summary>
		/// <param name="sensors">The sensors to schedule.</param>
		private void _ScheduleSensorJob(System.Collections.Generic.IEnumerable<Sensor> sensors)
		{
			// Deferred filter, enumerated once by the loop below.
			System.Collections.Generic.IEnumerable<Sensor> nonEventBasedSensors = sensors.Where(as_ => as_.IsNotInstanceOf<IEventbasedSensor>());
			foreach (Sensor sensor in nonEventBasedSensors)
			{
				// The job data carries the sensor's Guid, which the running job uses to identify
				// its sensor.
				IJobDetail job = JobBuilder.Create<SensorJob>().WithIdentity(_CreateJobKey(sensor))
					.AddJobData<SensorJob>(x => x.SensorGuid, sensor.Guid).Build();

				try
				{
					// Trigger building sits inside the try because an invalid cron expression
					// surfaces as a FormatException. In that case the sensor is logged and
					// skipped, and the remaining sensors are still scheduled.
					HashSet<global::Quartz.ITrigger> triggers = _GetTriggers(sensor);
					// With replace set to true, an existing job and triggers under the same keys
					// are overwritten rather than causing an error.
					this._Scheduler.ScheduleJob(job, triggers, true).GetAwaiter().GetResult();
				}
				catch (FormatException ex)
				{
					_Logger.ErrorFormat("Error creating triggers for sensor '{0}'.", sensor.Name);
					_Logger.Debug(String.Empty, ex);
				}
			}
		}

		/// <summary>
		/// Create a job key for a sensor.
		/// </summary>
		/// <param name="sensor">The sensor to use.</param>
		/// <returns>A unique job key for the specified sensor.</returns>
		private static JobKey _CreateJobKey(Sensor sensor)
		{
			// Formatting with the invariant culture gives a stable name, for example Id 42 becomes
			// job "42" in group "Sensors".
			return new JobKey(sensor.Id.ToString(CultureInfo.InvariantCulture), _GroupSensors);
		}

		/// <summary>
		/// Get a set of triggers for a sensor.
		/// </summary>
		/// <param name="sensor">The sensor to create triggers for.</param>
		/// <returns>A set of triggers for the specified sensor.</returns>
		private static HashSet<global::Quartz.ITrigger> _GetTriggers(Sensor sensor)
		{
			HashSet<global::Quartz.ITrigger> result = new HashSet<global::Quartz.ITrigger>();

			// Each sensor trigger becomes one Quartz trigger aimed at the sensor's job key.
			foreach (Cysaren.ServerSentinel.Sensors.ITrigger trigger in sensor.Triggers)
			{
				TriggerBuilder triggerBuilder = TriggerBuilder.Create().ForJob(_CreateJobKey(sensor)).WithIdentity(_CreateTrigger(sensor, trigger));

				CronTrigger cronTrigger = trigger as CronTrigger;
				// A cron trigger fires by its own expression, starting now, and fires once on a
				// misfire before resuming.
				if (cronTrigger is CronTrigger)
					triggerBuilder = triggerBuilder.WithCronSchedule(cronTrigger.CronExpression, x => x.WithMisfireHandlingInstructionFireAndProceed()).StartNow();

				Cysaren.ServerSentinel.Sensors.IntervalTrigger intervalTrigger = trigger as Cysaren.ServerSentinel.Sensors.IntervalTrigger;
				if (intervalTrigger is Cysaren.ServerSentinel.Sensors.IntervalTrigger)
				{
					// An interval trigger repeats forever at its interval. Only its first fire
					// time depends on the sensor's last check.
					triggerBuilder = triggerBuilder.WithSimpleSchedule(x => x.WithInterval(intervalTrigger.Interval).RepeatForever().WithMisfireHandlingInstructionNowWithExistingCount());

					// A sensor that was never checked starts now. Otherwise, the first fire is the
					// last check plus the interval when that time is still ahead, and now when it
					// has passed. Example: last check 10:00 with a 5-minute interval starts at
					// 10:05 if it is 10:02, and starts immediately if it is 10:07.
					if (sensor.StatusInformation.LastCheckTime == null)
						triggerBuilder = triggerBuilder.StartNow();
					else if (sensor.StatusInformation.LastCheckTime.Value + intervalTrigger.Interval > DateTime.Now)
						triggerBuilder = triggerBuilder.StartAt((sensor.StatusInformation.LastCheckTime.Value + intervalTrigger.Interval));
					else
						triggerBuilder = triggerBuilder.StartNow();
				}

				// A trigger of neither type gets only its job and identity, with no schedule set
				// here.
				result.Add(triggerBuilder.Build());
			}

			return result;
		}

		/// <summary>
		/// Create a trigger key for a sensor and a specific trigger.
		/// </summary>
		/// <param name="sensor">The sensor to the target the trigger at.</param>
		/// <param name="trigger">The trigger for the specified sensor.</param>
		/// <returns>A unique TriggerKey for the specified sensor and specified trigger.</returns>
		private static TriggerKey _CreateTrigger(Sensor sensor, Cysaren.ServerSentinel.Sensors.ITrigger trigger)
		{
			// The name is the Id followed by the trigger's string form, so a sensor's triggers get
			// distinct keys only when their strings differ.
			return new TriggerKey(sensor.Id.ToString(CultureInfo.InvariantCulture) + trigger, _GroupSensors);
		}
	}
}
