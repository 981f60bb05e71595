using System;
using System.Data.SqlTypes;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Event;
using NHibernate.Persister.Entity;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    ///   Keeps date values that a database cannot store out of inserts and updates: a
    ///   <see cref = "DateTime" /> before 1753-01-01 (e.g. an unset <see cref = "DateTime.MinValue" />)
    ///   or after 9999-12-31 23:59:59.997 is clamped to that range, in the written state and in the entity.
    /// </summary>
    [Serializable]
    public class DateTimeGuard : IPreInsertEventListener, IPreUpdateEventListener
    {
        #region Static Fields and Constants

        private static readonly DateTime MinimumDateTime = SqlDateTime.MinValue.Value;
        private static readonly DateTime MaximumDateTime = SqlDateTime.MaxValue.Value;

        #endregion

        #region Methods

        public bool OnPreInsert(PreInsertEvent pEvent)
        {
            Guard(pEvent.Persister, pEvent.Entity, pEvent.State);
            // false: the insert is not vetoed.
            return false;
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent pEvent, CancellationToken pCancellationToken)
        {
            return Task.FromResult(OnPreInsert(pEvent));
        }

        public bool OnPreUpdate(PreUpdateEvent pEvent)
        {
            Guard(pEvent.Persister, pEvent.Entity, pEvent.State);
            return false;
        }

        public Task<bool> OnPreUpdateAsync(PreUpdateEvent pEvent, CancellationToken pCancellationToken)
        {
            return Task.FromResult(OnPreUpdate(pEvent));
        }

        private static void Guard(IEntityPersister pPersister, object pEntity, object[] pState)
        {
            if (pState == null)
                return;

            for (var i = 0; i < pState.Length; i++)
            {
                if (!(pState[i] is DateTime))
                    continue;

                var lValue = (DateTime) pState[i];
                DateTime lGuarded;

                if (lValue < MinimumDateTime)
                    lGuarded = DateTime.SpecifyKind(MinimumDateTime, lValue.Kind);
                else if (lValue > MaximumDateTime)
                    lGuarded = DateTime.SpecifyKind(MaximumDateTime, lValue.Kind);
                else
                    continue;

                // Both the state that is written and the entity are changed, so the entity holds
                // what the database holds.
                pState[i] = lGuarded;
                pPersister.SetPropertyValue(pEntity, i, lGuarded);
            }
        }

        #endregion
    }
}
