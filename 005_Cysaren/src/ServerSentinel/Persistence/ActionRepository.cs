/*
 * Keeps Action entities in the in-memory collection managed by NHibernateRepositoryBase, filled
 * from the database through NHibernate sessions. Initialize must run first: it fetches every
 * stored Action in one query and hands the list to the base. GetReferencingObjects then scans that
 * collection for actions that point to a given credential or device, matching by Guid. Get skips
 * the collection and reads one row through a stateless session.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using NHibernate;
using NHibernate.Linq;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Persistence
{
    public class ActionRepository : NHibernateRepositoryBase<Action, ActionRepositoryChangedEventArgs>, IActionRepository
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ActionRepository));

        #region Construction and destruction

        public ActionRepository(ISessionFactory pSessionFactory) : base(
            pSessionFactory, null)
        {
        }

        #endregion

        #region Methods

        public void Initialize()
        {
            log.Debug("Returning from initialization");

            // The callback below assigns this variable, and the Count in the log line relies on
            // that assignment having happened.
            IList<Action> allItems = null;

            var originalStopWatch = Stopwatch.StartNew();

            // ToList runs the query inside the callback, so every row is loaded before
            // PerformOperation returns.
            PerformOperation(pSession => allItems = pSession.Query<Action>().ToList());

            log.DebugFormat("Fetched {0} items in {1} ms.", allItems.Count, originalStopWatch.ElapsedMilliseconds);

            base.Initialize(allItems);
        }

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Action implementation.
        /// </summary>
        public IEnumerable<Action> GetReferencingObjects(CredentialBase pCredential)
        {
            // Only items implementing IHasCredentialReadOnly<CredentialBase> are checked, and a
            // missing credential is turned into a null Guid? rather than dereferenced. Items match
            // by Guid value, not by instance, so an action holding a different object with the
            // same Guid still counts.
            return this.OfType<IHasCredentialReadOnly<CredentialBase>>().Where(
                x => Equals(x.Credential == null ? null : (Guid?)x.Credential.Guid, pCredential.Guid)).OfType<Action>();
        }

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Action implementation.
        /// </summary>
        public IEnumerable<Action> GetReferencingObjects(IDevice pDevice)
        {
            // Works like the credential lookup: a null Device becomes a null Guid?, and the match
            // is by Guid value.
            return this.OfType<IHasDevice<IDevice>>().Where(
                x => Equals(x.Device == null ? null : (Guid?)x.Device.Guid, pDevice.Guid)).OfType<Action>();
        }

        protected override ActionRepositoryChangedEventArgs CreateEventArguments(
            RepositoryChangedAction pAction, IEnumerable<Action> pItems)
        {
            return new ActionRepositoryChangedEventArgs(this, pAction, pItems);
        }

        /// <summary>
        /// Returns the entity which maps to the provided id from the database. 
        /// </summary>
        /// <param name="pId">The id of the entity to return</param>
        /// <returns>A matching instance of Action</returns>
        public Action Get(long pId)
        {
            Action item = null;
            // Uses the stateless operation instead of the loaded collection, so the result comes
            // from the database.
            PerformStatelessOperation(pSession => item = pSession.Get<Action>(pId));

            return item;
        }

        #endregion
    }
}
