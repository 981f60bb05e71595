/*
 * On each trigger, updates the sensor repository held by WatchConfig and then reloads Settings, in
 * that order. Quartz never runs two instances of this job at once, and any failure is logged and
 * rethrown as a JobExecutionException.
 */
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Quartz;
using System;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
    [DisallowConcurrentExecution]
    public class IdentifyChangesJob: IJob
    {
        private static readonly ILog _logger =
            LogManager.GetLogger(typeof (IdentifyChangesJob));

        public Task Execute(IJobExecutionContext pContext) {
            try {

                WatchConfig.Instance.SensorRepository.Update(true);
                Settings.Reload();
            }
            catch (Exception ex) {
                _logger.Error(
                    "Exception while identifying configuration changes.",
                    ex);
                throw(new JobExecutionException(ex));
            }

            return Task.CompletedTask;
        }

    }
}
