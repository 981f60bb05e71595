using System;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Persistence;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  /// <summary>
  /// Implements the <see cref="IJob"/> interface in order to delete old sensor data log entries
  /// from the database.
  /// </summary>
  [DisallowConcurrentExecution]
  public class SensorDataPurgeJob : IJob
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(SensorDataPurgeJob));

    // ####### METHODS #######

    public Task Execute(IJobExecutionContext pContext)
    {
      try
      {
        // Failures are logged and rethrown as JobExecutionException so the scheduler sees the run
        // as failed.
        SensorDataRepository.Instance.Purge();
      }
      catch (Exception ex)
      {
        _Log.Error("Exception while purging the action log entries.", ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }
  }
}
