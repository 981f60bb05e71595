/*
 * Copies the application's core data from a source database to a target database through
 * NHibernate, in eight ordered steps. Each step is reported on a total progress channel, while the
 * step itself reports detail on a current channel. Migrate runs the steps in a fixed sequence,
 * using the base class's generic Migrate for entities and a separate path for sensor data. Sensor
 * data is read per sensor in pages of 100000 rows. Each page is fetched from a source session
 * while the previous page is written to the target through a stateless session, so reading and
 * writing overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Utils;
using Cysaren.ExtensionMethods;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel
{
    public class CoreDatabaseMigrater : DatabaseMigraterBase
    {
        #region Static fields

        private static readonly ILog s_Log = LogManager.GetLogger<CoreDatabaseMigrater>();

        #endregion

        /// <summary>
        /// When false, the action log step is skipped, but its progress step is still reported, so
        /// the total still reaches StepCount.
        /// </summary>
        public bool MigrateActionLogs { get; set; } = true;

        public bool MigrateSensorData { get; set; } = true;

        /// <summary>
        /// Matches the eight step reports in Migrate that follow the initial report of zero; adding
        /// or removing a step means changing both.
        /// </summary>
        public override int StepCount { get; } = 8;

        #region IDatabaseMigrater Members

        public override void Migrate(IProgress<DetailedProgress> pTotalProgress,
                                     IProgress<DetailedProgress> pCurrentProgress)
        {
            base.Migrate(pTotalProgress, pCurrentProgress);
            // Reports step 0 with Delta 0 so the total progress starts at zero before any work is
            // done.
            pTotalProgress.Report(new DetailedProgress(0, StepCount)
                                  {
                                      Delta = 0
                                  });
            // Every setting except the startup mode setting is migrated.
            Migrate<ApplicationSettings>(pCurrentProgress,
                                         "Migrating application settings...",
                                         ReplicationMode.Exception,
                                         pSetting => !pSetting.Name.Equals(ServerSentinelApplication.s_StartupModeSettingName));
            pTotalProgress.Report(new DetailedProgress(1, StepCount)
                                  {
                                      Delta = 1
                                  });
            Migrate<CredentialBase>(pCurrentProgress, "Migrating credentials...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(2, StepCount)
                                  {
                                      Delta = 1
                                  });
            Migrate<IDevice>(pCurrentProgress, "Migrating devices...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(3, StepCount)
                                  {
                                      Delta = 1
                                  });
            Migrate<Actions.Action>(pCurrentProgress, "Migrating actions...", ReplicationMode.Exception);
            pTotalProgress.Report(new DetailedProgress(4, StepCount)
                                  {
                                      Delta = 1
                                  });
            if (MigrateActionLogs)
            {
                Migrate<ActionLog>(pCurrentProgress, "Migrating action logs...", ReplicationMode.Exception);
            }
            pTotalProgress.Report(new DetailedProgress(5, StepCount)
                                  {
                                      Delta = 1
                                  });
            // No filter is passed, so all groups are migrated, in the order OrderHierarchical
            // gives.
            Migrate<SensorGroup>(pCurrentProgress,
                                 "Migrating sensor groups...",
                                 ReplicationMode.Exception,
                                 null,
                                 pSensorGroups => pSensorGroups.OrderHierarchical());
            pTotalProgress.Report(new DetailedProgress(6, StepCount)
                                  {
                                      Delta = 1
                                  });
            // Sensors in the Deleted state are not migrated; MigrateSensorDataToProvider uses the
            // same condition when it copies their data.
            Migrate<Sensor>(pCurrentProgress,
                            "Migrating sensors...",
                            ReplicationMode.Exception,
                            pSensor => pSensor.State != SensorState.Deleted,
                            pSensors => pSensors.OrderHierarchical());
            pTotalProgress.Report(new DetailedProgress(7, StepCount)
                                  {
                                      Delta = 1
                                  });
            if (MigrateSensorData)
            {
                MigrateSensorDataToProvider(pCurrentProgress);
            }
            pTotalProgress.Report(new DetailedProgress(8, StepCount)
                                  {
                                      Delta = 1
                                  });
        }

        #endregion

        private void MigrateSensorDataToProvider(IProgress<DetailedProgress> pCurrentProgress)
        {
            s_Log.Info("Migrating sensor data...");
            int totalCount = 0;
            int totalNumberOfEntries = 0;
            // On a Firebird 3 source this is 0, so the progress total for this step is zero there.
            totalNumberOfEntries = FetchTotalCountOfSensorData();
            pCurrentProgress.Report(new DetailedProgress(totalCount, totalNumberOfEntries, "Fetching sensor data..."));
            IList<Sensor> sensors;
            // Sensors are loaded once in their own session and used detached afterwards;
            // FetchSensorData re-attaches each one.
            using (var session = SourceSessionFactory.OpenSession())
            {
                sensors = session.Query<Sensor>()
                                 .Where(pSensor => pSensor.State != SensorState.Deleted)
                                 .ToList();
            }
            foreach (var sensor in sensors)
            {
                // totalCount is passed through each call so progress accumulates across all
                // sensors.
                totalCount = MigrateSensorOfSensorData(sensor, pCurrentProgress, totalCount, totalNumberOfEntries);
            }
        }

        private int FetchTotalCountOfSensorData()
        {
            int totalCount;
            using (var session = SourceSessionFactory.OpenSession())
            {
                // Firebird 3 sources skip the row count query and report no total.
                if ((session.GetSessionImplementation().Factory.Dialect is Firebird3Dialect))
                {
                    totalCount = 0;
                }
                else
                {
                    // Sums the rows returned by the count query into a single total.
                    totalCount = session.QueryOver<SensorData>().ToRowCountQuery().List<int>().Sum();
                }
            }
            return totalCount;
        }

        private int MigrateSensorOfSensorData(Sensor sensor,
                                              IProgress<DetailedProgress> pCurrentProgress,
                                              int totalCount,
                                              int totalNumberOfEntries)
        {
            Task<IEnumerable<SensorData>> dataTask = default(Task<IEnumerable<SensorData>>);
            Task importTask = default(Task);
            int numberOfEntries;
            using (var session = SourceSessionFactory.OpenSession())
            {
                // Counts this sensor's rows first to know how many 100000-row pages to read.
                numberOfEntries = session.QueryDataFor(sensor)
                                         .Where(pData => pData.DataOrigin.Id == sensor.Id)
                                         .RowCount();
            }
            var insertCount = numberOfEntries;
            IEnumerable<SensorData> items = new List<SensorData>();
            // Runs numberOfEntries / 100000 + 1 times. For example, 250000 rows gives i = 0, 1, 2
            // with pages of 100000, 100000 and 50000; 200000 rows also gives three passes, the
            // last fetching an empty page; 0 rows gives one pass that fetches an empty page.
            for (int i = 0;i <= (numberOfEntries / 100000);++i)
            {
                // Copies of i and items give each lambda its own value instead of the shared loop
                // variable and the reassigned list.
                var index = i;
                var previousItems = items;
                // Fetching page i runs alongside saving page i-1, and on the first pass the list
                // being saved is empty. WaitAll blocks until both finish and rethrows a failure
                // from either as an AggregateException.
                dataTask = Task.Run(() => FetchSensorData(sensor, index));
                importTask = Task.Run(() => SaveSensorDataToProvider(previousItems));
                Task.WaitAll(dataTask, importTask);
                items = dataTask.Result;
                // insertCount never goes below zero inside the loop, and the last pass adds the
                // remainder, so totalCount grows by exactly numberOfEntries for this sensor. Rows
                // are counted once fetched, before they are saved.
                int insertNumberOfEntries = Math.Min(insertCount, 100000);
                totalCount += insertNumberOfEntries;
                pCurrentProgress.Report(new DetailedProgress(totalCount, totalNumberOfEntries, "Fetching sensor data..."));
                insertCount -= 100000;
            }
            // Saves the page fetched on the last pass, which the loop never hands to an import
            // task.
            SaveSensorDataToProvider(items);
            return totalCount;
        }

        private IEnumerable<SensorData> FetchSensorData(Sensor sensor, int index)
        {
            IList<SensorData> items;
            using (var session = SourceSessionFactory.OpenSession())
            {
                // LockMode.None re-associates the detached sensor with this session without taking
                // a database lock.
                session.Lock(sensor, LockMode.None);
                // Each page is read in a separate session, so ordering by CheckTime gives Skip and
                // Take a common order across the pages.
                items = session.QueryDataFor(sensor)
                               .Where(pData => pData.DataOrigin.Id == sensor.Id)
                               .OrderBy(pData => pData.CheckTime)
                               .Asc
                               .Skip(index * 100000)
                               .Take(100000)
                               .List();
                // Fetch all before leaving scope
                if (sensor.CreateSensorData() is IUseLaziness)
                {
                    // A new instance from CreateSensorData decides whether to cast, so every item
                    // of the page is treated as that kind; the list is replaced by what FetchAll
                    // returns.
                    items = items.Cast<IUseLaziness>().Select(pLazy => pLazy.FetchAll(session)).ToList();
                }
            }
            return items;
        }

        private void SaveSensorDataToProvider(IEnumerable<SensorData> pSensorData)
        {
            // A stateless session keeps no first-level cache, so inserting a 100000-row page does
            // not accumulate tracked entities.
            using (var session = TargetSessionFactory.OpenStatelessSession())
            {
                if (session.GetSessionImplementation().Factory.Dialect.SupportsSqlBatches)
                {
                    // Inserts are then sent in batches of 1000 statements.
                    session.SetBatchSize(1000);
                }
                // Each page is written in one transaction; if an insert throws, Commit is not
                // reached and disposing the transaction rolls the page back.
                using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    foreach (var data in pSensorData)
                    {
                        // Lazy items are inserted through their Downcast object rather than the
                        // wrapper itself, named by their mapped class (NHibernate 5 loads them as a
                        // field-interception subclass, which it does not map).
                        if (data is IUseLaziness @lazy)
                        {
                            session.Insert(NHibernate.Proxy.NHibernateProxyHelper.GuessClass(@lazy.Downcast).FullName, @lazy.Downcast);
                            continue;
                        }
                        session.Insert(data);
                    }
                    session.Transaction.Commit();
                }
            }
        }
    }
}
