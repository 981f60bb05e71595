using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    /// Hardware device store; devices are identified by their Guid.
    /// </summary>
    public class HardwareDeviceRepository : NHibernateRepositoryBase<IDevice, HardwareDeviceRepositoryChangedEventArgs>, IHardwareDeviceRepository
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(HardwareDeviceRepository));

        #region Construction and destruction

        public HardwareDeviceRepository(ISessionFactory pSessionFactory) : base(
            pSessionFactory, null)
        {
        }

        #endregion

        #region Methods

        public void Initialize()
        {
            IList<IDevice> allItems = null;

            var originalStopWatch = Stopwatch.StartNew();

            // Polymorphic query: every mapped device class implementing IDevice.
            PerformOperation(pSession => allItems = pSession.Query<IDevice>().ToList());

            log.DebugFormat("Fetched {0} items in {1} ms.", allItems.Count, originalStopWatch.ElapsedMilliseconds);

            base.Initialize(allItems);
        }

        public IDevice Get(Type pDeviceType, Guid pGuid)
        {
            IDevice device = null;

            PerformOperation(pSession =>
            {
                // The mapped entity name of the runtime type, so a subclass is loaded under its own mapping.
                string entityName = pSession.SessionFactory.GetClassMetadata(pDeviceType).EntityName;

                device = (IDevice)pSession.CreateCriteria(entityName).Add(Restrictions.Eq("Guid", pGuid)).UniqueResult();
            });

            return device;
        }

        /// <summary>
        /// Writes the device with its own Guid, overwriting a stored device of the same Guid, and
        /// adds it to the store or replaces the one held.
        /// </summary>
        public void Replicate(IDevice pDevice)
        {
            PerformOperation(pSession => pSession.Replicate(pDevice, ReplicationMode.Overwrite));

            if (ContainsGuid(pDevice.Guid))
                UpdateInternal(pDevice);
            else
                AddInternal(pDevice);
        }

        /// <summary>
        /// The devices that use the given credential.
        /// </summary>
        public IEnumerable<IDevice> GetReferencingObjects(CredentialBase pCredential)
        {
            return this.OfType<IHasCredentialReadOnly<CredentialBase>>().Where(
                x => Equals(x.Credential == null ? null : (Guid?)x.Credential.Guid, pCredential.Guid)).OfType<IDevice>();
        }

        protected override HardwareDeviceRepositoryChangedEventArgs CreateEventArguments(
            RepositoryChangedAction pAction, IEnumerable<IDevice> pItems)
        {
            return new HardwareDeviceRepositoryChangedEventArgs(this, pAction, pItems);
        }

        #endregion
    }
}
