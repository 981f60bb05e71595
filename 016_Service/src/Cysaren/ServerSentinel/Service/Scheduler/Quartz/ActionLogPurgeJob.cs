/*
 * Deletes action log entries created on or before a cutoff taken from the configured purge
 * interval. It works in batches of up to 100 rows, and each batch is loaded, deleted and committed
 * in its own read-committed transaction inside one session. The loop repeats until a batch comes
 * back empty, so the last pass commits an empty transaction. Any failure is logged and rethrown as
 * a JobExecutionException for Quartz.
 */
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using NHibernate.Linq;
using Quartz;
using System;
using System.Data;
using System.Linq;
using Cysaren.DataModel.Logging;
using NHibernate;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
    [DisallowConcurrentExecution]
    public class ActionLogPurgeJob: IJob
    {
        private static readonly ILog _logger =
            LogManager.GetLogger(typeof (ActionLogPurgeJob));

        public Task Execute(IJobExecutionContext pContext) {
            try {
                // The cutoff is today's midnight minus the interval in days; with an interval of
                // 30, entries created up to midnight thirty days back qualify.
                var limit = DateTime.Now.Date
                                    .AddDays(-ApplicationSettings.ActionLogPurgeInterval);
                var runAgainImemdiately = 0;
                var totalDeletedItems   = 0;

                _logger.InfoFormat("Starting purging action log entries older than {0}.", limit);

                using (var session = WatchConfig.Instance.SessionFactory.OpenSession()) {
                    do {
                        using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {

                            var actionLogEntriesToDelete =
                                session.Query<ActionLog>()
                                       .Where(x => x.CreationTime <= limit)
                                       .Take(100)
                                       .ToList();

                            // A nonzero count means another pass follows. For example, 250 old
                            // entries give batches of 100, 100, 50 and 0, which is four
                            // transactions and a total of 250.
                            runAgainImemdiately = actionLogEntriesToDelete.Count;
                            totalDeletedItems += actionLogEntriesToDelete.Count;

                            foreach (var log in actionLogEntriesToDelete) {
                                session.Delete(log);
                            }

                            transaction.Commit();
                        }
                    } while(runAgainImemdiately > 0);
                }

                _logger.InfoFormat("Finished purgin action log entries. Deleted {0} entries.",
                    totalDeletedItems);
            }
            catch (Exception ex) {
                _logger.Error(
                    "Exception while purging the action log entries.",
                    ex);
                throw(new JobExecutionException(ex));
            }

            return Task.CompletedTask;
        }
    }
}
