/*
 * Persists repository items through NHibernate. Add, Delete, Merge and Update each first run their
 * session work through PerformOperation, which opens a fresh session and a ReadCommitted
 * transaction. They then call the base class, so its own handling, such as the optional change
 * event from the constructor, follows only after the commit. A HibernateException is reduced to
 * its underlying database error and passed to DatabaseRetryHandler with the attempt count, and the
 * whole operation repeats in a new session unless that handler throws. Disposing the repository
 * disposes its session factory and leaves SessionFactory null.
 */
#region Using Directives

using System;
using System.Data;

using Jam.Diagnostics;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Diagnostics;
using NHibernate;
using NHibernate.Exceptions;

#endregion

// ReSharper disable CheckNamespace
namespace Cysaren.ServerSentinel.Persistence
// ReSharper restore CheckNamespace
{
    public abstract class NHibernateRepositoryBase<TItem, TEventArgs> : RepositoryBase<TItem, TEventArgs>, IDisposable
        where TItem : class, IGuid
        where TEventArgs : EventArgs
    {
        private static readonly ILog s_log = LogManager.GetLogger(typeof(NHibernateRepositoryBase<,>));
            
        private ISessionFactory o_sessionFactory;

        protected ISessionFactory SessionFactory
        {
            get { return o_sessionFactory; }
            private set { o_sessionFactory = value; }
        }

        #region Construction

        /// <summary>
        /// Initialisiert eine neue Repository-Instanz mit den angegebenen Parameter (Abhängigkeiten).
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="pSessionFactory"/> ist <c>null</c>.</exception>
        protected NHibernateRepositoryBase(ISessionFactory pSessionFactory, Events.Event<TEventArgs> pChangedEvent = null)
            : base(pChangedEvent)
        {
            if (pSessionFactory == null)
                throw new ArgumentNullException("pSessionFactory");

            SessionFactory = pSessionFactory;
        }

        #endregion

        #region Base operations

        public override void Add(TItem pObject)
        {
            // If Save keeps failing and the retry handler throws, base.Add is never reached, so
            // the base class only hears of items that were committed.
            PerformOperation(pSession => pSession.Save(pObject));
            base.Add(pObject);
        }

        public override void Delete(TItem pObject)
        {
            PerformOperation(pSession => pSession.Delete(pObject));
            base.Delete(pObject);
        }

        public override void Merge(TItem pSourceObject, TItem pTargetObject)
        {
            TItem mergedObject = null;

            // Before merging, the source takes on the target's identifier: Id if the target is
            // IIdentifiable, otherwise its Guid. NHibernate then merges onto the stored row of the
            // target. An IMerge source can first use Prepare to work with the same session.
            PerformOperation(pSession => {
                var mergeable = pSourceObject as IMerge;    
                
                if (mergeable != null)
                    mergeable.Prepare(pSession);

                if (pTargetObject is IIdentifiable)
                    pSession.GetSessionImplementation().GetEntityPersister(null, pSourceObject).SetIdentifier(pSourceObject, ((IIdentifiable)pTargetObject).Id);
                else
                    pSession.GetSessionImplementation().GetEntityPersister(null, pSourceObject).SetIdentifier(pSourceObject, pTargetObject.Guid);

                mergedObject = SessionExtensions.Merge(pSession, pSourceObject, true);
            });

            // The instance returned by Merge, not pSourceObject, is what the base class receives
            // as updated.
            base.Update(mergedObject);
        }

        /// <summary>
        /// Öffnet eine neue Sitzung und startet eine Transaktion. Anschließend
        /// wird der angegebenen Delegat aufgerufen.
        /// </summary>
        /// <param name="pExecuteAction">
        /// Anzufragender Sitzungs-Operation im Rahmen einer Transaktion.</param>
        protected void PerformOperation(Action<ISession> pExecuteAction)
        {
            HandleHibernateExceptions(() => {
                using (var session = SessionFactory.OpenSession()) {
                    // If the action throws, the transaction is disposed without Commit, so none of
                    // that session's work is committed, and a retry starts over in a new session.
                    using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {
                        pExecuteAction(session);
                        transaction.Commit();
                    }
                }
            });
        }

        /// <summary>
        /// Öffnet eine neue Sitzung und startet eine Transaktion. Anschließend
        /// wird der angegebenen Delegat aufgerufen.
        /// </summary>
        /// <param name="pExecuteAction">
        /// Anzufragender Sitzungs-Operation im Rahmen einer Transaktion.</param>
        protected void PerformStatelessOperation(Action<IStatelessSession> pExecuteAction)
        {
            HandleHibernateExceptions(() => {
                using (var session = SessionFactory.OpenStatelessSession()) {
                    using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted)) {
                        pExecuteAction(session);
                        transaction.Commit();
                    }
                }
            });
        }

        private static void HandleHibernateExceptions(Action pOperation)
        {
            // Counts tries from 1. The first call to HandleFailedAttempt sees 1, the next 2, and
            // so on.
            int attempt = 0;

            while (true) {
                try {   
                    attempt++;
                    pOperation();
                    return;
                }
                catch (HibernateException e) {
                    // Looks for the database exception inside the NHibernate exception. Failing
                    // that, the inner exception or the exception itself is reported.
                    Exception inner = ADOExceptionHelper.ExtractDbException(e);

                    if (inner == null)
                        inner = e.InnerException ?? e;

                    // Returning normally from this call means another attempt. Only an exception
                    // thrown here ends the loop for database failures.
                    DatabaseRetryHandler.HandleFailedAttempt(inner, attempt);
                }
                catch (Exception e) {
                    // Errors that are not NHibernate errors are never retried. They are logged and
                    // rethrown with their original stack.
                    s_log.Error("Es ist ein Fehler aufgetreten", e);
                    throw;
                }
            }
        }

        /// <exception cref="ArgumentNullException">
        /// <paramref name="pObject"/> ist <c>null</c>.</exception>
        public override void Update(TItem pObject)
        {
            PerformOperation(pSession => pSession.Update(pObject));
            base.Update(pObject);
        }

        #endregion
    
        #region Disposition

        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool pDisposing)
        {
            // Makes repeated Dispose calls do nothing after the first.
            if (IsDisposed)
                return;

            if (pDisposing) {
                // The factory is only disposed if it implements IDisposable. The reference is
                // cleared in either case.
                var disposableFactory = SessionFactory as IDisposable;

                if (disposableFactory != null)
                    disposableFactory.Dispose();

                SessionFactory = null;
            }

            IsDisposed = true;
        }

        #endregion
    }
}
