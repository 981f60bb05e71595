/*
 * Writes one action log with SaveOrUpdate while holding the configuration's session lock, and
 * returns Completed whether or not the write succeeded.
 */
namespace Cysaren.DataModel.Database
{
  using System;
  using Jam.Diagnostics.Logging;
  using Logging;
  using NHibernate;
  using Service;
  using ServerSentinel.Model;

  public class DatabaseOperationSaveActionLog : DatabaseOperation
  {
    private static readonly ILog log = LogManager.GetLogger( typeof( DatabaseOperationSaveActionLog ) );
    private readonly ActionLog actionLog;

    public DatabaseOperationSaveActionLog( ActionLog pActionLog )
    {
      actionLog = pActionLog;
    }

    public override State PerformOperation( ISession pSession )
    {
      try
      {
        // The session lock is taken before the transaction begins and released after it ends, so
        // it covers the whole write.
        using ( WatchConfig.Instance.SessionAccess.Lock )
        {
          using ( var transaction = pSession.BeginTransaction( System.Data.IsolationLevel.ReadCommitted ) )
          {
            pSession.SaveOrUpdate( actionLog );
            // Commits through the session's current transaction, which is the one begun just
            // above.
            pSession.Transaction.Commit();
          }
        }
      }
      catch ( Exception exception )
      {
        // Failures are only logged, so the caller sees Completed either way.
        log.Error( "Save Action Log", exception );
      }
      return State.Completed;

    }
  }
}
