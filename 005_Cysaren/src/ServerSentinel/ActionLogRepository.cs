/*
 * Reads and removes ActionLog rows through NHibernate. Each call opens its own stateless session
 * from the shared WatchConfig session factory, so no entity state carries over between calls.
 * Removals run inside a ReadCommitted transaction that is committed only after all statements have
 * run.
 */
using System;
using System.Data;
using System.Collections.ObjectModel;
using System.Linq;
using Cysaren.DataModel.Logging;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel
{
  public static class ActionLogRepository
  {
    public static ObservableCollection<ActionLog> Get()
    {
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
      {
        var lResult = lSession
          .Query<ActionLog>()
          .Select(pAL => pAL);

        // The query is lazy, so it has to be materialized here while the session is still open.
        return lResult.ToObservableCollection();
      }
    }

    public static ObservableCollection<ActionLog> Get(DateTime pFromDate, DateTime pToDate)
    {
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
      {
        // Compares whole days. A from-time of 10:00 becomes midnight of that day, and a to-time of
        // 08:00 becomes midnight of the next day, so every entry of the final day is included.
        var lResult = from pAL in lSession.Query<ActionLog>()
                      where pAL.CreationTime >= pFromDate.Date &&
                            pAL.CreationTime < pToDate.AddDays(1).Date
                      select pAL;

        return lResult.ToObservableCollection();
      }
    }

    public static void Clear()
    {
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
      using (var lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
      {
        // Builds an HQL bulk delete from the mapped entity name, which removes all rows in one
        // statement without loading them.
        var lHql = "delete " + WatchConfig.Instance.CurrentConfiguration.GetClassMapping(typeof(ActionLog)).EntityName;
        lSession.CreateQuery(lHql).ExecuteUpdate();

        lTransaction.Commit();
      }
    }

    public static void Delete(System.Collections.Generic.IEnumerable<ActionLog> pLogEntries)
    {
      using (var lSession = WatchConfig.Instance.SessionFactory.OpenStatelessSession())
      using (var lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
      {
        foreach (var lLE in pLogEntries)
          lSession.Delete(lLE);
        lTransaction.Commit();
      }
    }
  }
}
