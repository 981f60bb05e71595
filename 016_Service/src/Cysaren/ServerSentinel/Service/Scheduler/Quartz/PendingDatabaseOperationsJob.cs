/*
 * Passes the service's pending operations through ConfiguredObjects.CheckPending and runs whatever
 * comes back in sequence against one NHibernate session, opened only when there is work. Failures
 * while executing are logged and rethrown as a JobExecutionException, and Quartz never overlaps
 * runs of this job.
 */
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Model;
using Quartz;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
    [DisallowConcurrentExecution]
    public class PendingDatabaseOperationsJob: IJob
    {
        private static readonly ILog _logger =
            LogManager.GetLogger(typeof (PendingDatabaseOperationsJob));

        public Task Execute(IJobExecutionContext pContext) {
            // This call sits outside the try block, so an exception from it reaches Quartz without
            // the log entry and wrapping below.
            var pendingDatabaseOperations =
                ConfiguredObjects.CheckPending(
                    ServerSentinelService.Instance
                                         .PendingOperations);

            if (!pendingDatabaseOperations.Any()) {
                return Task.CompletedTask;
            }

            try {
                using (var session = WatchConfig.Instance.SessionFactory.OpenSession()) {
                    // An exception from one operation ends the loop, so the operations after it
                    // are not performed in this run.
                    foreach (var dbOp in pendingDatabaseOperations) {
                        dbOp.PerformOperation(session);
                    }
                }
            }
            catch (Exception ex) {
                _logger.Error(
                    "Exception while processing pending database operations.",
                    ex);
                throw(new JobExecutionException(ex));
            }

            return Task.CompletedTask;
        }

    }
}
