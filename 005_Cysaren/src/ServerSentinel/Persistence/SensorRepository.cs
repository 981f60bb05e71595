using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Devices;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using NHibernate;
using NHibernate.Linq;
using Action = Cysaren.ServerSentinel.Actions.Action;

namespace Cysaren.ServerSentinel.Persistence
{
    /// <summary>
    /// Sensor store. A deleted sensor is first only marked <see cref="SensorState.Deleted"/> and
    /// leaves the store; <see cref="DeleteOldSensors"/> later removes it and its data from the
    /// database.
    /// </summary>
    public class SensorRepository : NHibernateRepositoryBase<Sensor, SensorRepositoryChangedEventArgs>, ISensorRepository
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SensorRepository));

        #region Construction and destruction

        /// <summary>
        /// Every change is published to <see cref="Events.EventAggregator.SensorRepositoryChangedEvent"/> as well.
        /// </summary>
        public SensorRepository(ISessionFactory pSessionFactory) : base(
            pSessionFactory, Events.EventAggregator.Instance.SensorRepositoryChangedEvent)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads every sensor that is not marked deleted into the store.
        /// </summary>
        public void Initialize()
        {
            IList<Sensor> allItems = null;

            var originalStopWatch = Stopwatch.StartNew();

            PerformOperation(pSession => allItems = LoadSensors(pSession, false));

            log.DebugFormat("Fetched {0} items in {1} ms.", allItems.Count, originalStopWatch.ElapsedMilliseconds);

            base.Initialize(allItems);
        }

        /// <summary>
        /// Compares the store with the database (only activated and paused sensors when
        /// <paramref name="pActiveOnly"/> is set): sensors new in the database are added, sensors
        /// whose version differs are replaced, sensors no longer found are removed.
        /// </summary>
        public void Update(bool pActiveOnly)
        {
            IList<Sensor> loadedItems = null;

            PerformOperation(pSession => loadedItems = LoadSensors(pSession, pActiveOnly));

            var loadedByGuid = loadedItems.ToDictionary(i => i.Guid);
            var removedItems = Items.Where(i => !loadedByGuid.ContainsKey(i.Guid)).ToList();

            foreach (var item in removedItems)
                DeleteInternal(item);

            foreach (var item in loadedItems)
            {
                if (!ContainsGuid(item.Guid))
                    AddInternal(item);
                else if (this[item.Guid].Version != item.Version)
                    UpdateInternal(item);
            }
        }

        public override void Delete(Sensor pObject)
        {
            // Accepts every dependency check.
            Delete(pObject, (i, x) => true);
        }

        /// <summary>
        /// Marks the sensor deleted. The sensors depending on it are shown to
        /// <paramref name="pDependencyCallback"/> first; if it refuses, nothing is changed,
        /// otherwise they lose their dependency.
        /// </summary>
        public void Delete(Sensor pSensor, Func<Sensor, IEnumerable<Sensor>, bool> pDependencyCallback)
        {
            var dependencies = this.Where(i => !ReferenceEquals(i, pSensor) &&
                Equals(i.DependsOnSensor == null ? i.DependsOnSensorGuid : (Guid?)i.DependsOnSensor.Guid, pSensor.Guid)).ToList();

            if (dependencies.Any() && !pDependencyCallback(pSensor, dependencies))
                return;

            PerformOperation(pSession =>
            {
                foreach (var dependency in dependencies)
                {
                    dependency.DependsOnSensor = null;
                    pSession.Update(dependency);
                }

                pSensor.State = SensorState.Deleted;
                pSession.Update(pSensor);
            });

            dependencies.ForEach(UpdateInternal);
            DeleteInternal(pSensor);
        }

        /// <summary>
        /// Removes the sensors marked deleted, with their sensor data, from the database.
        /// </summary>
        public void DeleteOldSensors()
        {
            IList<Sensor> deletedSensors = null;

            PerformOperation(pSession => deletedSensors = pSession.Query<Sensor>().Where(i => i.State == SensorState.Deleted).ToList());

            foreach (var sensor in deletedSensors)
            {
                log.InfoFormat("Removing deleted sensor '{0}'.", sensor.Name);

                SensorDataRepository.Instance.DeleteItemsFromSensor(sensor);

                PerformOperation(pSession =>
                {
                    var item = pSession.Get<Sensor>(sensor.Id);

                    if (item == null)
                        return;

                    item.BeforeRemoved();
                    pSession.Delete(item);
                });
            }
        }

        /// <summary>
        /// Sets the new state on all given sensors in one transaction; the paused-until date is
        /// kept only for <see cref="SensorState.Paused"/>.
        /// </summary>
        public void ChangeState(IEnumerable<Sensor> pSensors, SensorState pNewState, DateTime? pPausedUntil = default(DateTime?))
        {
            var sensors = pSensors.ToList();

            PerformOperation(pSession =>
            {
                foreach (var sensor in sensors)
                {
                    sensor.State = pNewState;
                    sensor.PausedUntilUtc = pNewState == SensorState.Paused ? pPausedUntil : null;
                    pSession.Update(sensor);
                }
            });

            sensors.ForEach(UpdateInternal);
        }

        public Sensor Get(Type pSensorType, long pId)
        {
            Sensor sensor = null;

            PerformOperation(pSession =>
            {
                // The mapped entity name of the runtime type, so a subclass is loaded under its own mapping.
                string entityName = pSession.SessionFactory.GetClassMetadata(pSensorType).EntityName;

                sensor = (Sensor)pSession.Get(entityName, pId);

                if (sensor != null)
                    InitializeAssociations(sensor);
            });

            return sensor;
        }

        /// <summary>
        /// Reads the current status information of the given sensors from the database.
        /// </summary>
        public IReadOnlyDictionary<Sensor, SensorStatusInformation> GetStatusInformation(ICollection<Sensor> pSensors)
        {
            var result = new Dictionary<Sensor, SensorStatusInformation>();

            PerformStatelessOperation(pSession =>
            {
                foreach (var sensor in pSensors.Where(i => i.StatusInformation != null))
                    result[sensor] = pSession.Get<SensorStatusInformation>(sensor.StatusInformation.Guid);
            });

            return result;
        }

        public void UpdateStatusInformation(SensorStatusInformation pStatusInformation)
        {
            PerformStatelessOperation(pSession => pSession.Update(pStatusInformation));
        }

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Sensor implementation.
        /// </summary>
        public IEnumerable<Sensor> GetReferencingObjects(CredentialBase pCredential)
        {
            return this.OfType<IHasCredentialReadOnly<CredentialBase>>().Where(
                x => Equals(x.Credential == null ? null : (Guid?)x.Credential.Guid, pCredential.Guid)).OfType<Sensor>();
        }

        /// <summary>
        /// The sensors with a condition that runs the given action.
        /// </summary>
        public IEnumerable<Sensor> GetReferencingObjects(Action pAction)
        {
            return this.Where(x => x.Rules != null && x.Rules.Any(
                r => r.AssociatedActions != null && r.AssociatedActions.Any(a => Equals(a.Guid, pAction.Guid))));
        }

        /// <summary>
        /// Replaces the base GetReferencingObjects with a concrete Sensor implementation.
        /// </summary>
        public IEnumerable<Sensor> GetReferencingObjects(IDevice pDevice)
        {
            return this.OfType<IHasDevice<IDevice>>().Where(
                x => Equals(x.Device == null ? null : (Guid?)x.Device.Guid, pDevice.Guid)).OfType<Sensor>();
        }

        protected override SensorRepositoryChangedEventArgs CreateEventArguments(
            RepositoryChangedAction pAction, IEnumerable<Sensor> pItems)
        {
            return new SensorRepositoryChangedEventArgs(this, pAction, pItems);
        }

        private static IList<Sensor> LoadSensors(ISession pSession, bool pActiveOnly)
        {
            var query = pSession.Query<Sensor>().Where(i => i.State != SensorState.Deleted);

            if (pActiveOnly)
                query = query.Where(i => i.State == SensorState.Activated || i.State == SensorState.Paused);

            var sensors = query.ToList();

            sensors.ForEach(InitializeAssociations);

            return sensors;
        }

        /// <summary>
        /// Loads the lazy associations a sensor needs after its session is closed: conditions
        /// with their actions, triggers, status information, exclusion times, group and dependency.
        /// </summary>
        private static void InitializeAssociations(Sensor pSensor)
        {
            NHibernateUtil.Initialize(pSensor.Rules);

            if (pSensor.Rules != null)
                foreach (Condition rule in pSensor.Rules)
                    NHibernateUtil.Initialize(rule.AssociatedActions);

            NHibernateUtil.Initialize(pSensor.Triggers);
            NHibernateUtil.Initialize(pSensor.StatusInformation);
            NHibernateUtil.Initialize(pSensor.ParentGroup);
            NHibernateUtil.Initialize(pSensor.DependsOnSensor);

            if (pSensor.ExclusionTimes != null)
                NHibernateUtil.Initialize(pSensor.ExclusionTimes.ExcludedTimeSpans);
        }

        #endregion
    }
}
