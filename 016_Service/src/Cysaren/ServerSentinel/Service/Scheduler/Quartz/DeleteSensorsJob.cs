using System;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  /// <summary>
  /// Implements the <see cref="IJob"/> interface in order to delete sensors marked as for deletion after a given amount of ticks.
  /// </summary>
  [DisallowConcurrentExecution]
  public class DeleteSensorsJob : IJob
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(DeleteSensorsJob));

    // ####### METHODS #######

    public Task Execute(IJobExecutionContext pContext)
    {
      try
      {
        // Errors are wrapped in JobExecutionException so Quartz records the failure instead of the
        // job dying silently.
        WatchConfig.Instance.SensorRepository.DeleteOldSensors();
      }
      catch (Exception ex)
      {
        _Log.Error("Exception while deleting old sensors.", ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }
  }
}
