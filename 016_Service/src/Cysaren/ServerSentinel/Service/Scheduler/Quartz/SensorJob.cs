using System;
using System.Globalization;
using System.Linq;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  /// <summary>
  /// Implements the <see cref="IJob"/> interface in order to allow usage of a <see cref="JobScheduler"/>.
  /// </summary>
  [DisallowConcurrentExecution]
  public class SensorJob : IJob // Also an option: Inherit from StatefulJob, but this would block other jobs and queue them
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(SensorJob));
    /// <summary>
    /// One shared check instance serves all sensor jobs, so it must hold no per-sensor state.
    /// </summary>
    private static readonly IDependsOnSensorCheck _DependsOnCheck = new DependsOnSensorCheck();

    // ####### PROPERTIES #######
    private Guid _SensorGuid;
    /// <summary>
    /// Set by Quartz from the job data map; the name must match the key given with AddJobData.
    /// </summary>
    public Guid SensorGuid
    {
      get { return _SensorGuid; }
      set { _SensorGuid = value; }
    }

    // ####### METHODS #######

    public Task Execute(IJobExecutionContext pContext)
    {
      Sensor sensor = null;

      try
      {
        if (WatchConfig.Instance.SensorRepository.ContainsGuid(SensorGuid))
        {
          sensor = WatchConfig.Instance.SensorRepository[SensorGuid];

          // Perform the execution only with a sensor that doesn't depend on another sensor which has either an error or still running an error and after the last
          // execution the error sensor didn't return to a non-error state before this sensor executed.
          if (!_DependsOnCheck.IsParentSensorOk(sensor.DependsOnSensor))
          {
            _Log.InfoFormat("Skipping execution of sensor '{0}' (Id={1}) because the sensor it depends on '{2}' (Id={3}) reports an error or warning status or is deactivated.", sensor.Name, sensor.Id, sensor.DependsOnSensor.Name, sensor.DependsOnSensor.Id);
          }
          else
          {
            _Log.InfoFormat("Starting execution of sensor '{0}' (Id: {1}).", sensor.Name, sensor.Id);
            // Runs synchronously on the Quartz worker thread; DisallowConcurrentExecution stops a
            // slow sensor from overlapping its own next run.
            sensor.Execute();
            _Log.InfoFormat("Finished execution of sensor '{0}' (Id:{1})", sensor.Name, sensor.Id);
          }
        }
        else
          _Log.ErrorFormat("Could not find sensor with guid '{0}'.", SensorGuid);

      }
      catch (Exception ex)
      {
        _Log.Error(string.Format(CultureInfo.InvariantCulture, "Exception while executing sensor '{0}' (ID: {1}).", sensor?.Name, sensor?.Id), ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }


  }
}
