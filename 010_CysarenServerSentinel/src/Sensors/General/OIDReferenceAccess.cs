/*
 * Saves and reads SNMP OID reference rows through NHibernate. Each call opens its own session from
 * WatchConfig's session factory, inside a read-committed transaction. A write skips entries that
 * lack an OID or have no referenced sensor data, and it treats a primary-key duplicate as already
 * stored. A read returns every row for one sensor data id.
 */
namespace Cysaren.ServerSentinel.Sensors.General
{
    using NHibernate.Exceptions;
    using NHibernate.Linq;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Cysaren.DataModel.Service;

    /// <summary>
    /// Helper class to store and read OID references of sensor data
    /// in the database
    /// </summary>
    public static class OIDReferenceAccess
    {
        /// <summary>
        /// Save given <see cref="Jam.ServerSentinel.Sensors.General.SnmpSensor_OIDReference"/> into
        /// database
        /// </summary>
        /// <param name="pEntry"><see cref="Jam.ServerSentinel.Sensors.General.SnmpSensor_OIDReference"/> to store</param>
        public static void WriteEntryInDB(SnmpSensor_OIDReference pEntry)
        {
            // A ReferencedSensorData of -1 means no sensor data is referenced, and such entries
            // are silently skipped.
            if (String.IsNullOrEmpty(pEntry.ObjectIdentifier) || pEntry.ReferencedSensorData == -1)
            {
                return;
            }

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                try
                {
                    session.Save(pEntry);
                    // This commits the transaction begun above, and if the save fails the
                    // transaction is disposed without a commit.
                    session.Transaction.Commit();
                }
                catch (GenericADOException gae)
                {
                    // A duplicate on OIDReference_PK is swallowed when its text appears in either
                    // the exception message or the inner exception message, and any other ADO
                    // error is rethrown. Matching is on message text, so different database
                    // wording would rethrow.
                    if (!gae.Message.Contains("duplicate key value violates unique constraint \"OIDReference_PK\""))
                    {
                        if (gae.InnerException == null)
                        {
                            throw;
                        }

                        if (!gae.InnerException.Message.Contains("duplicate key value violates unique constraint \"OIDReference_PK\""))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get all OIDReferences referenced by  given SensorData.Id
        /// </summary>
        /// <returns><see cref="IList{SnmpSensor_OIDReference}"/></returns>
        public static IList<SnmpSensor_OIDReference> GetAllOIDForSensorData(long pSensorDataID)
        {
            IList<SnmpSensor_OIDReference> result;

            using (var session = WatchConfig.Instance.SessionFactory.OpenSession())
            using (var transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                var t = from tuple in session.Query<SnmpSensor_OIDReference>()
                        where tuple.ReferencedSensorData == pSensorDataID
                        select tuple;
                // ToList runs the deferred query while the session is still open, so the results
                // are loaded before the session is disposed.
                result = t.ToList();
            }

            return result;
        }
    }
}
