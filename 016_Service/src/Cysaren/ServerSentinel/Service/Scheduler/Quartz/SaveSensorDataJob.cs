using System;
using System.Linq;
using Cysaren.DataModel;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Service;
using Cysaren.DataModel.Utils;
using Cysaren.ServerSentinel.Model;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Persistence;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using Quartz;
using System.Threading.Tasks;

namespace Cysaren.ServerSentinel.Service.Scheduler.Quartz
{
  /// <summary>
  /// Implements the <see cref="IJob"/> interface in order to save sensor data to the database.
  /// </summary>
  [DisallowConcurrentExecution]
  public class SaveSensorDataJob : IJob
  {
    // ####### FIELDS #######
    private static readonly ILog _Log = LogManager.GetLogger(typeof(SaveSensorDataJob));


    // ####### METHODS #######

    public Task Execute(IJobExecutionContext pContext)
    {
      State dbState;

      if (ServerSentinelService.Instance.SensorDataQueue.IsEmpty)
        return Task.CompletedTask;
      try
      {
        int itemCount = 0;

        using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
        {
          using (ITransaction transaction = session.BeginTransaction())
          {
            try
            {
              // Enumerating the concurrent queue walks a snapshot, so items enqueued during the
              // save are neither saved nor counted here.
              foreach (SensorData sensorData in ServerSentinelService.Instance.SensorDataQueue)
              {
                // Counted before the deleted-sensor check so discarded items are dequeued too and
                // do not stay in the queue forever.
                itemCount++;

                // Do not save the data if the sensor that created it has been deleted in the meantime.
                if (!WatchConfig.Instance.SensorRepository.Contains(sensorData.DataOrigin))
                  continue;

                // Save the proper type.
                SensorData instanceToSave = sensorData;

                try
                {
                  // The static session.SaveOrUpdate method does not award just the overriden methods and properties of a generated
                  // class. It saves all data in the base class, which has a primary key ID of 0, which then would be attempted
                  // to be inserted! Thus we have to copy the values to the proper base class.
                  if (sensorData is ICompilerServiceGenerated)
                  {
                    // Generated subclasses are copied into a fresh instance of their base type so
                    // NHibernate maps the base type instead of an entity with ID 0.
                    instanceToSave = DataOperation.InstantiateType<SensorData>(sensorData.GetType().BaseType);
                    DataOperation.ShallowCopyObjectToBaseType<SensorData>(sensorData, instanceToSave);
                  }

                  _Log.Debug("Inserting data");
                  session.Save(instanceToSave);
                }
                catch (ADOException ex)
                {
                  // Check if the sensor data's sensor hasn't been deleted by now. If it's been deleted, just discard the data. No notification should be done too.
                  if (WatchConfig.Instance.SensorRepository.Contains(sensorData.DataOrigin))
                  {

                    _Log.Warn("Save problem");


                    // This seems to be the only way to find an exception to replace. Testing for network timeot doesn't work because an ADOException is thrown rather than a SocketException.
                    dbState = ExceptionHandler.HandleSpecialDBExceptions(ex, instanceToSave);
                    // Only an exception that the handler cannot classify aborts the batch;
                    // recognised ones skip this item and the rest still commit.
                    if (dbState == State.Undefined)
                    {
                      _Log.InfoFormat("Data collected by Sensor: " + Environment.NewLine + "{0}", sensorData);
                      _Log.FatalFormat("Error saving the sensor data of type '{0}' from sensor '{1}' to the database. Reason: {2}", sensorData.GetType().FullName, sensorData.DataOrigin.Name, ex.Message);
                      // Re-throw the exception, propably the connection has terminated and must be re-established.
                      throw;
                    }
                  }

                }
              }
              _Log.Debug("Commiting changes");
              // Nothing leaves the queue until the commit succeeds, so a failed batch is retried
              // in full on the next run.
              session.Transaction.Commit();


              // (!) Don't use clear() instead of dequeue. Clear would remove all items that might have been enqueued meanwhile.
              for (int index = 0; index < itemCount; index++)
              {
                SensorData result;
                // Removes exactly the itemCount oldest items; if the queue held 5 at the snapshot
                // and 2 arrived since, the 2 new ones stay for the next run.
                ServerSentinelService.Instance.SensorDataQueue.TryDequeue(out result);
              }

            }
            catch (ADOException ex)
            {
              _Log.Warn("Error occured while saving the sensor data to the database. Will try again.");
              _Log.Debug(string.Empty, ex);
              // After a rollback nothing is dequeued, so every item of this batch, including ones
              // already passed to Save, stays queued for the next attempt.
              session.Transaction.Rollback();
              // Because not all the records may have been dequeued, they may have the following situation and save to the database twice:
              // 1. Several records are inserted to the queue. The consumer processes one or several sets of records. These will be written to the database.
              //    While still processing, the insert to the database fails and the records are requeued. Processing is setup to run again at defined intervals and 
              //    the same records will be processed again on schedule. Putting in a counter won't solve the problem either, because what if said transaction takes so
              //    long that another processing hast to be issued before the previous one is finished. The race condition may cause the counter to be ahead of the
              //    actual queue, leaving unprocessed items behind.
              // The solution: Not re-queue the record, but leave it in the input list, which then remains until the connection is re-established.
            }
          }
        }
      }
      catch (Exception ex)
      {
        _Log.Error("Exception while saving the sensor data.", ex);
        throw new JobExecutionException(ex);
      }

      return Task.CompletedTask;
    }
  }
}
