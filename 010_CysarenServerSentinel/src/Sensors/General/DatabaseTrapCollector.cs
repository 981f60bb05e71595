namespace Cysaren.ServerSentinel.Sensors.General
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;

    using Cysaren.DataModel;
    using Cysaren.DataModel.Service;
    using Cysaren.ServerSentinel.General;

    using NHibernate;
    using NHibernate.Linq;

    #endregion

    public static class DatabaseTrapCollector
    {
        /// <summary>
        /// Collect all entries stored in the database. This method only skips entries without a source. It gets all
        /// entries in the database regardless of the type and regardless of the sender.
        /// </summary>
        /// <returns>A list of SnmpSensor_Trap</returns>
        public static IList<SnmpSensor_Trap> LoadAllTraps()
        {
            // This throws before any session is opened, so a test run never touches the database.
            IList<SnmpSensor_Trap> lReturn = new List<SnmpSensor_Trap>();

            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException("No alert traps should be stored during a test run!");
            }

            using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                // Rows whose Source equals the empty string are left out; every other sender and
                // trap type is returned.
                var lTrapTableFromDB = from x in Session.Query<SnmpSensor_Trap>()
                                       where x.Source != string.Empty
                                       select x;

                // The results are materialized here, while the session is still open. The
                // read-only transaction is disposed without a commit.
                lReturn = lTrapTableFromDB.ToList();
                return lReturn;
            }
        }

        /// <summary>
        /// Collect all stored entries matching the given source. If there are no values stored for the
        /// given source, the returned list will be empty.
        /// </summary>
        /// <param name="pSource">The source, e.g. its IP-Address.</param>
        /// <returns>A list of SnmpSensor_Trap.</returns>
        public static IList<SnmpSensor_Trap> GetTrapObjectBySource(string pSource)
        {
            IList<SnmpSensor_Trap> lReturn = new List<SnmpSensor_Trap>();

            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException("No alert traps should be stored during a test run!");
            }

            using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                // This is an exact string match. An unknown source gives an empty list, not null.
                var lTrapTableFromDB = from x in Session.Query<SnmpSensor_Trap>()
                                       where x.Source == pSource
                                       select x;

                lReturn = lTrapTableFromDB.ToList();
                return lReturn;
            }
        }

        /// <summary>
        /// Checks if the given SNMP-Trap is already stored in the database.
        /// </summary>
        /// <param name="pEntry">the entry to check</param>
        /// <returns>true if it was found, otherwise false</returns>
        public static bool AlreadyExists(SnmpSensor_Trap pEntry)
        {
            // Any trap type other than V1Trap is treated as version 2 and matched on V2Specific.
            if (pEntry.TrapType == TrapType.TrapV1)
            {
                return CheckIfExistsV1(pEntry.Source, pEntry.GenericTrap, pEntry.V1Enterprise);
            }

            return CheckIfExistsV2(pEntry.Source, pEntry.V2Specific);
        }

        /// <summary>
        /// Check if an entry already exists in the database. TType1 version.
        /// </summary>
        /// <param name="pSource">
        /// The p Source.
        /// </param>
        /// <param name="pGen">
        /// The p Gen.
        /// </param>
        /// <param name="pV1">
        /// The p V 1.
        /// </param>
        /// <returns>
        /// True if the record exists
        /// </returns>
        private static bool CheckIfExistsV1(string pSource, GenericTrap pGen, string pV1)
        {
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
                using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    IList<SnmpSensor_Trap> lTrapTableFromDB;

                    // An enterprise-specific trap is identified by source and enterprise together.
                    // Any other generic type is identified by source and generic type alone, so
                    // V1Enterprise is ignored for those.
                    if (pGen == GenericTrap.EnterpriseSpecific)
                    {
                        lTrapTableFromDB = (from e in Session.Query<SnmpSensor_Trap>()
                                            where
                                                e.Source == pSource
                                                && e.GenericTrap == GenericTrap.EnterpriseSpecific
                                                && e.V1Enterprise == pV1
                                            select e).ToList();
                    }
                    else
                    {
                        // Both sides are compared as int, so the generic type is matched by its
                        // numeric value.
                        lTrapTableFromDB = (from e in Session.Query<SnmpSensor_Trap>()
                                            where
                                                e.Source == pSource && ((int)e.GenericTrap == (int)pGen)
                                            select e).ToList();
                    }

                    // Any number of matching rows, including duplicates, counts as existing.
                    if (lTrapTableFromDB.Count == 0)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        /// <summary>
        /// Check if an entry already exists in the database. TType2 version
        /// </summary>
        /// <param name="pSource">
        /// The p Source.
        /// </param>
        /// <param name="pSpec">
        /// The p Specific Trap.
        /// </param>
        /// <returns>
        /// True if the record exists
        /// </returns>
        private static bool CheckIfExistsV2(string pSource, string pSpec)
        {
            // This read runs without taking SessionAccess.Lock.
            using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var lTrapTableFromDB = from e in Session.Query<SnmpSensor_Trap>()
                                       where e.Source == pSource && e.V2Specific == pSpec
                                       select e;

                IList<SnmpSensor_Trap> lResultList = lTrapTableFromDB.ToList();

                if (lResultList.Count == 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Updates an existing entry in the database.
        /// </summary>
        /// <param name="pEntry">
        /// The entry.
        /// </param>
        public static void UpdateEntryInDB(SnmpSensor_Trap pEntry)
        {
            // This dispatches the same way as AlreadyExists, so an update looks for the record
            // under the same key that the check used.
            if (pEntry.TrapType == TrapType.TrapV1)
            {
                UpdateV1(pEntry.Source, pEntry.GenericTrap, pEntry.V1Enterprise, pEntry.CollectDate, pEntry.CollectTime);
            }
            else
            {
                UpdateV2(pEntry.Source, pEntry.V2Specific, pEntry.CollectDate, pEntry.CollectTime);
            }
        }

        /// <summary>
        /// Updates an existing TType1 entry.
        /// </summary>
        /// <param name="pSource">
        /// The p Source.
        /// </param>
        /// <param name="pGen">
        /// The p Gen.
        /// </param>
        /// <param name="pV1">
        /// The p V 1.
        /// </param>
        /// <param name="pCollectDate">
        /// The p Collect Date.
        /// </param>
        /// <param name="pCollectTime">
        /// The p Collect Time.
        /// </param>
        private static void UpdateV1(string pSource, GenericTrap pGen, string pV1, string pCollectDate, string pCollectTime)
        {
            // Only the version 1 update, the version 1 existence check and the insert take this
            // lock; the version 2 paths run without it.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
                using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    IList<SnmpSensor_Trap> lTrapTableFromDB;

                    // These match conditions must stay identical to CheckIfExistsV1. Otherwise
                    // AlreadyExists could report a record that this update then fails to find, and
                    // the call would do nothing.
                    if (pGen == GenericTrap.EnterpriseSpecific)
                    {
                        lTrapTableFromDB = (from e in Session.Query<SnmpSensor_Trap>()
                                            where e.Source == pSource && e.GenericTrap == GenericTrap.EnterpriseSpecific && e.V1Enterprise == pV1
                                            select e).ToList();
                    }
                    else
                    {
                        lTrapTableFromDB = (from e in Session.Query<SnmpSensor_Trap>()
                                            where e.Source == pSource
                                                  && ((int)e.GenericTrap == (int)pGen)
                                            select e).ToList();
                    }

                    // If no stored record matches, the method returns without writing anything and
                    // without an error.
                    if (lTrapTableFromDB.Count == 0)
                    {
                        return;
                    }

                    // Only the first matching record is refreshed; any further rows with the same
                    // key keep their old date and time.
                    lTrapTableFromDB[0].CollectDate = pCollectDate;
                    Session.Save(lTrapTableFromDB[0]);
                    // The record was loaded through this session, so it is tracked, and this
                    // change made after Save is still written when the transaction commits.
                    lTrapTableFromDB[0].CollectTime = pCollectTime;
                    Session.Transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Updates an existing TType2 entry.
        /// </summary>
        /// <param name="pSource">The p Source.</param>
        /// <param name="pSpec">The p Spec.</param>
        /// <param name="pCollectDate">The p Collect Date.</param>
        /// <param name="pCollectTime">The p Collect Time.</param>
        private static void UpdateV2(string pSource, string pSpec, string pCollectDate, string pCollectTime)
        {
            using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                // This is keyed by source and V2Specific, the same key CheckIfExistsV2 uses.
                var lTrapTableFromDB = from e in Session.Query<SnmpSensor_Trap>()
                                       where e.Source == pSource && e.V2Specific == pSpec
                                       select e;

                IList<SnmpSensor_Trap> lResultList = lTrapTableFromDB.ToList();

                if (lResultList.Count == 0)
                {
                    return;
                }

                // Only the first match is refreshed, as in the version 1 update. The record is
                // tracked by the session, so the CollectTime set after Save is still flushed on
                // commit.
                lResultList[0].CollectDate = pCollectDate;
                Session.Save(lResultList[0]);
                lResultList[0].CollectTime = pCollectTime;
                Session.Transaction.Commit();
            }
        }

        /// <summary>
        /// Writes a new entry into the database - if it is not already present.
        /// </summary>
        /// <param name="pEntry">
        /// The entry.
        /// </param>
        public static void WriteEntryInDB(SnmpSensor_Trap pEntry)
        {
            // This is checked first, so nothing is read or written during a test run.
            if (SnmpUtils.IsTestEnvironment())
            {
                throw new SnmpTestEnvironmentException("No alert traps should be stored during a test run!");
            }

            // Only store source records that indicate something has been received
            // these should never be 0 lenth, but have come across this a couple of times.
            // potentially caused by SNMP TRAP errors via broadcast
            if (string.IsNullOrEmpty(pEntry.Source))
            {
                return;
            }

            // This is a separate read before the write, so each distinct key should end up with a
            // single record. When a match exists, only its date and time are refreshed; the other
            // fields of pEntry are not stored.
            if (AlreadyExists(pEntry))
            {
                UpdateEntryInDB(pEntry);
                return;
            }

            // The existence check above runs in its own session, so the insert is a separate step
            // from that check.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                using (ISession Session = WatchConfig.Instance.SessionFactory.OpenSession())
                using (ITransaction tx = Session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    // The new record is saved exactly as passed in, including its CollectDate and
                    // CollectTime.
                    Session.Save(pEntry);
                    Session.Transaction.Commit();
                }
            }
        }
    }
}
