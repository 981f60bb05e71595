/*
 * Quartz job that ends a sensor's pause. It looks up the sensor by SensorGuid in the shared
 * repository, clears PausedUntilUtc, sets the state to Activated and writes the sensor back with
 * Update. An unknown GUID is only logged as an error and does not fail the job.
 */
using System;
using System.Globalization;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  [DisallowConcurrentExecution]
  public class ReactivateJob : IJob
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(ReactivateJob));

    // ####### PROPERTIES #######
    private Guid _SensorGuid;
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

          sensor.PausedUntilUtc = null;
          sensor.State = SensorState.Activated;
          WatchConfig.Instance.SensorRepository.Update(sensor);
        }
        else
          _Log.ErrorFormat("Could not find sensor with GUID '{0}'.", SensorGuid);
      }
      catch (Exception ex)
      {
        // sensor is still null if the lookup itself threw, so the null-conditional operators keep
        // this message from throwing and leave name and ID empty.
        _Log.Error(string.Format(CultureInfo.InvariantCulture, "Exception while reactivating sensor '{0}' (ID: {1}).", sensor?.Name, sensor?.Id), ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }
  }
}
