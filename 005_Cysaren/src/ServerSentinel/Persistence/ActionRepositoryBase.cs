/*
 * Abstract Action repository that answers queries only from the items RepositoryBase already holds
 * and never touches a database. The Guid-based reference lookups match the same way as the
 * NHibernate-backed version, Get searches the collection by id, and Initialize has nothing to
 * load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Persistence
{
    public abstract class ActionRepositoryBase : RepositoryBase<Action, ActionRepositoryChangedEventArgs>, IActionRepository
    {
        #region Methods

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Action implementation.
        /// </summary>
        public IEnumerable<Action> GetReferencingObjects(CredentialBase pCredential)
        {
            // An action with no credential compares as null instead of throwing.
            return this.OfType<IHasCredentialReadOnly<CredentialBase>>().Where(
                x => Equals(x.Credential == null ? null : (Guid?) x.Credential.Guid, pCredential.Guid)).OfType<Action>();
        }

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Action implementation.
        /// </summary>
        public IEnumerable<Action> GetReferencingObjects(IDevice pDevice)
        {
            return this.OfType<IHasDevice<IDevice>>().Where(
                x => Equals(x.Device == null ? null : (Guid?) x.Device.Guid, pDevice.Guid)).OfType<Action>();
        }

        public Action Get(long pId)
        {
            // SingleOrDefault returns null when no Action has this id and throws if two do, so ids
            // in the collection must be unique.
            return this.SingleOrDefault(i => i.Id == pId);
        }

        /// <summary>
        /// The body is empty because there is no store to load from; the method only fulfils
        /// IActionRepository.
        /// </summary>
        public void Initialize()
        {
        }

        #endregion

        #region Constructors and destructors

        /// <summary>
        /// Null is passed straight to the base constructor.
        /// </summary>
        protected ActionRepositoryBase()
            : base(null)
        {
        }
        #endregion
    }
}
