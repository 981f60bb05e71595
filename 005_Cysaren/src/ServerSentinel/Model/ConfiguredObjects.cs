using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Cysaren.DataModel.Database;
using Cysaren.DataModel.Management;
using Cysaren.DataModel.Service;
using Jam.Diagnostics.Logging;
using NHibernate;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Model
{
  /// <summary>
  /// State of the running program that the service, the GUI and the database operations share.
  /// In the GUI one instance (<see cref="InstanceSetup"/>) picks up the notification items the
  /// service stores, in order, raises <see cref="NotificationItemProcessed"/> for each on the GUI
  /// thread, notifies unless a handler cancels, and deletes the item, so the table stays small.
  /// </summary>
  public class ConfiguredObjects : IDisposable
  {
    #region Fields

    private static readonly ILog sLog = LogManager.GetLogger(typeof(ConfiguredObjects));

    /// <summary>
    /// How often the notification items are read.
    /// </summary>
    private static readonly TimeSpan sPollInterval = TimeSpan.FromSeconds(5);

    private readonly Dispatcher mDispatcher;
    private readonly Timer mTimer;
    private int mPolling;

    #endregion

    #region Static members

    /// <summary>
    /// The instance of the GUI, or null before <see cref="InstanceSetup"/>.
    /// </summary>
    public static ConfiguredObjects Instance { get; private set; }

    /// <summary>
    /// Set when the program restarts itself (e.g. after the database settings changed), so the
    /// starting program skips what only a first start does.
    /// </summary>
    public static bool ApplicationRestarted { get; set; }

    /// <summary>
    /// Creates the instance; its events are raised through the dispatcher of the GUI thread.
    /// </summary>
    public static void InstanceSetup(Dispatcher pDispatcher)
    {
      if (Instance != null)
        Instance.Dispose();

      Instance = new ConfiguredObjects(pDispatcher);
    }

    /// <summary>
    /// Rolls back the transaction if it is still active; a failing rollback (e.g. on a lost
    /// connection) is ignored, so the original error is the one reported.
    /// </summary>
    public static void EnsureRollback(ITransaction pTransaction)
    {
      if (pTransaction == null || !pTransaction.IsActive || pTransaction.WasRolledBack)
        return;

      try
      {
        pTransaction.Rollback();
      }
      catch (Exception)
      {
        // The transaction is dropped with its session.
      }
    }

    /// <summary>
    /// Takes the queued database operations out of the queue (under its lock) and returns them
    /// in queue order; the queue is empty afterwards.
    /// </summary>
    public static IList<DatabaseOperation> CheckPending(List<DatabaseOperation> pPendingOperations)
    {
      if (pPendingOperations == null)
        return new List<DatabaseOperation>();

      lock (pPendingOperations)
      {
        var lResult = new List<DatabaseOperation>(pPendingOperations);
        pPendingOperations.Clear();
        return lResult;
      }
    }

    #endregion

    #region Construction

    protected ConfiguredObjects(Dispatcher pDispatcher)
    {
      mDispatcher = pDispatcher;
      mTimer = new Timer(_ => ProcessNotificationItems(), null, sPollInterval, sPollInterval);
    }

    #endregion

    #region Events

    /// <summary>
    /// Raised for each notification item the service stored; a handler may cancel the
    /// notification.
    /// </summary>
    public event EventHandler<NotificationItemEventArgs> NotificationItemProcessed;

    #endregion

    #region Methods

    /// <summary>
    /// Reads the stored notification items and processes them; a run that finds the previous one
    /// still busy is skipped.
    /// </summary>
    public virtual void ProcessNotificationItems()
    {
      if (Interlocked.Exchange(ref mPolling, 1) == 1)
        return;

      try
      {
        using (var lSession = WatchConfig.Instance.SessionFactory.OpenSession())
        using (var lTransaction = lSession.BeginTransaction(IsolationLevel.ReadCommitted))
        {
          try
          {
            var lItems = lSession.Query<NotificationItem>().OrderBy(i => i.Id).ToList();
            foreach (var lItem in lItems)
            {
              var lArgs = new NotificationItemEventArgs(lItem);
              OnNotificationItemProcessed(lArgs);
              if (!lArgs.CancelNotify)
                lItem.Notify();

              lSession.Delete(lItem);
            }
            lTransaction.Commit();
          }
          catch (Exception)
          {
            EnsureRollback(lTransaction);
            throw;
          }
        }
      }
      catch (Exception ex)
      {
        sLog.Error("Failed to process the notification items.", ex);
      }
      finally
      {
        Interlocked.Exchange(ref mPolling, 0);
      }
    }

    protected virtual void OnNotificationItemProcessed(NotificationItemEventArgs pArgs)
    {
      var lHandler = NotificationItemProcessed;
      if (lHandler == null)
        return;

      if (mDispatcher != null && !mDispatcher.CheckAccess())
        mDispatcher.Invoke(new Action(() => lHandler(this, pArgs)));
      else
        lHandler(this, pArgs);
    }

    public void Dispose()
    {
      mTimer.Dispose();
      if (ReferenceEquals(Instance, this))
        Instance = null;
    }

    #endregion
  }
}
