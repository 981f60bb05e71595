/*
 * Maps received SNMP traps and trap filter strings to database rows through NHibernate attributes,
 * holds a trap's OID, value and type triple in memory, and reads and writes NotificationItemSnmp
 * and SnmpSensorData rows through static helpers. Each helper opens its own session and
 * ReadCommitted transaction, and several first take WatchConfig's SessionAccess lock.
 * WriteEntryInDB is the entry point for writing: it asks AlreadyExists whether any row has the
 * item's sensor id, then either replaces one such row or hands the item to SaveOrUpdate. Errors
 * during that write are logged, not rethrown.
 */
using System;
using Cysaren.DataModel;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.General;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System.Linq;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Sensors.General
{
    /// <summary>
    /// Persisted record of one received trap, with its collection date and time kept as formatted
    /// strings rather than as a DateTime.
    /// </summary>
    [Class]
    public class SnmpSensor_Trap
    {
        private long                                     m_nId                = -1;
        private TrapType                                 m_trapType           = TrapType.Unknown;
        private string                                   m_strVersion1Enterprise = string.Empty;
        private string                                   m_strVersion2Specific   = string.Empty;
        private string                                   m_strSource             = string.Empty;
        private string                                   m_strCollectDate        = string.Empty;
        private string                                   m_strCollectTime        = string.Empty;
        private GenericTrap                              m_genericTrap;

        /// <summary>
        /// The field starts at -1, which matches UnsavedValue, so NHibernate treats a new instance
        /// as unsaved and lets the native generator assign the key on save.
        /// </summary>
        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        public virtual long                              Id                { get { return m_nId;                }  set { m_nId                   = value; } }
        /// <summary>
        /// EnumStringType stores the enum member's name, so renaming a TrapType member leaves older
        /// rows with a name that no longer maps.
        /// </summary>
        [Property(TypeType = typeof(EnumStringType<TrapType>))]
        public virtual TrapType                          TrapType          { get { return m_trapType;           }  set { m_trapType              = value; } }
        [Property(TypeType = typeof(EnumStringType<GenericTrap>))]
        public virtual Cysaren.ServerSentinel.General.GenericTrap GenericTrap  { get { return m_genericTrap;        }  set { m_genericTrap           = value; } }
        [Property]
        public virtual string                            V1Enterprise      { get { return m_strVersion1Enterprise; }  set { m_strVersion1Enterprise = value; } }
        [Property]
        public virtual string                            V2Specific        { get { return m_strVersion2Specific;   }  set { m_strVersion2Specific   = value; } }
        [Property]
        public virtual string                            Source            { get { return m_strSource;          }  set { m_strSource             = value; } }
        [Property]
        public virtual string                            CollectDate       { get { return m_strCollectDate;     }  set { m_strCollectDate        = value; } }
        [Property]
        public virtual string                            CollectTime       { get { return m_strCollectTime;     }  set { m_strCollectTime        = value; } }


        /// <summary>
        /// Stamps local date and time in the current culture's short formats; when NHibernate loads
        /// a row, the stored strings replace these through the property setters.
        /// </summary>
        public SnmpSensor_Trap()
        {
            m_strCollectDate     = DateTime.Now.ToShortDateString();
            m_strCollectTime     = DateTime.Now.ToShortTimeString ();
        }


        /// <summary>
        /// Chains to the parameterless constructor so the collection timestamps are set before the
        /// trap fields are copied.
        /// </summary>
        public  SnmpSensor_Trap(    TrapType pTrapType, string              pSource, GenericTrap pGeneric, string pV1Enterprise, string pV2Specific     )
            : this()
        {
            V2Specific    = pV2Specific;
            V1Enterprise  = pV1Enterprise;
            TrapType      = pTrapType;
            Source        = pSource;
            GenericTrap   = pGeneric;
        }


        /// <summary>
        /// Copies the event's fields, with IPSource becoming Source; a null event throws inside the
        /// constructor initializer.
        /// </summary>
        public SnmpSensor_Trap(SnmpEventInfo pEntry)
            : this(pEntry.TrapType, pEntry.IPSource, pEntry.Generic, pEntry.V1Enterprise, pEntry.V2Specific)
        {
        }

    }


    /// <summary>
    /// Persisted filter entry holding a single string value.
    /// </summary>
    [Class]
    public class SnmpSensor_TrapFilter
    {
        private long                                     m_nId                = -1;
        private string                                   m_strValue;

        [Id(0, Name = "Id", Column = "Id", Type = "Int64", UnsavedValue = "-1", Length = 10)]
        [Generator(1, Class = "native")]
        [System.Xml.Serialization.XmlIgnore]
        public virtual long                              Id                { get { return m_nId;                }  set { m_nId                   = value; } }
        [Property]
        public virtual string                            Value             { get { if (m_strValue == null) m_strValue = string.Empty; return m_strValue;           }  set { m_strValue              = value; } }



        public SnmpSensor_TrapFilter()
        {
        }


        public SnmpSensor_TrapFilter(string pValue)
            : this()
        {
            Value    = pValue;
        }

        
        /// <summary>
        /// Compares by reflection over public instance properties, counting only those
        /// ReflectiveAccess reports as both serializable and NHibernate-mapped; read-only
        /// properties and pairs where both sides are null are skipped.
        /// </summary>
        public override bool Equals(object pItem)
        {
            if (pItem == null)
                return false;

            // The property list comes from the other object's type, which the next check requires
            // to equal this type, so it is the same list as this object's.
            System.Reflection.PropertyInfo[] props = pItem.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

            // Exact runtime types must match, so an instance of a subclass never equals an
            // instance of this class.
            if (GetType() != pItem.GetType())
                return false;

            foreach (var prop in props)
            {
                if (ReflectiveAccess.IsSerializable(prop) == false)
                    continue;

                if (!ReflectiveAccess.IsNHibernateProperty(prop))
                    continue;

                object thisprop = prop.GetValue(this , null);
                object otherprop = prop.GetValue(pItem, null);

                // Both null counts as equal for this property; Value never reaches here as null
                // because its getter substitutes an empty string.
                if ((thisprop == null) && (otherprop == null))
                    continue;

                if (prop.GetSetMethod() == null)    // get-only property
                    continue;
                
                if (otherprop.Equals(thisprop) == false)
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Uses the hash of Value, the value compared in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            // Safe from null because Value's getter never returns null; objects equal on Value
            // thus get the same hash.
            return Value.GetHashCode();
        }
    }

    /// <summary>
    /// In-memory holder for one trap variable binding; it has no mapping attributes, so it is not
    /// persisted.
    /// </summary>
    public class TrapData
    {
        private string                                   m_oid;
        private string                                   m_value;
        private string                                   m_type;

        public string                                    Oid         { get { return m_oid;                }  set { m_oid      = value; } }
        public string                                    Value       { get { return m_value;              }  set { m_value    = value; } }
        public string                                    TrapType    { get { return m_type;               }  set { m_type     = value; } }

        /// <summary>
        /// Defaults every field to an empty string; the other constructor stores its arguments as
        /// given, including null.
        /// </summary>
        public TrapData()
        {
            this.Oid         = string.Empty;
            this.Value       = string.Empty;
            this.TrapType    = string.Empty;
        }

        public TrapData(string pOid, string pValue, string pType)
        {
            this.Oid         = pOid;
            this.Value       = pValue;
            this.TrapType    = pType;
        }
    }


    public static class DatabaseNotificationItem
    {
        private static readonly ILog                     s_logger             = LogManager.GetLogger(typeof(DatabaseNotificationItem));


        /// <summary>
        /// Returns the newest notification item for a sensor, or null when there is none or no
        /// session factory is configured. Every matching row is loaded in ascending Timestamp order
        /// and the last is returned, e.g. rows at 10:00 and 10:05 give the 10:05 row. The
        /// transaction is never committed; it only wraps the read.
        /// </summary>
        public static NotificationItemSnmp GetLastNotificationItem(long pId)
        {
            // Returns before taking the lock, so an unconfigured database costs no waiting.
            if (WatchConfig.Instance.SessionFactory == null)
                return null;

            // The lock is held for the whole query and released when the using block disposes it.
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                try
                {
                    using(ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                        {
                            var result = ( from ar in session.Query<NotificationItemSnmp>()
                                           where ar.SensorId == pId
                                           orderby ar.Timestamp
                                           select ar ).ToList();

                            // ToList returns an empty list rather than null, so the Count test is
                            // the one that matters.
                            if ((result == null) || (result.Count == 0))
                                return null;

                            return result[result.Count-1];
                        }
                    }
                }
                finally
                {
                }
            }
        }


        /// <summary>
        /// Same pattern as GetLastNotificationItem, but for SnmpSensorData rows whose DataOrigin id
        /// matches, returning the row with the latest CheckTime.
        /// </summary>
        public static SensorData GetLastSensorDataObject(long pId)
        {
            if (WatchConfig.Instance.SessionFactory == null)
                return null;

            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                try
                {
                    using(ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                        {
                            var result = ( from ar in session.Query<SnmpSensorData>()
                                           where ar.DataOrigin.Id == pId
                                           orderby ar.CheckTime
                                           select ar ).ToList();

                            if ((result == null) || (result.Count == 0))
                                return null;

                            return result[result.Count-1];
                        }
                    }
                }
                finally
                {
                }
            }
        }


        /// <summary>
        /// Deletes every notification item for the given sensor in one transaction, and throws
        /// SnmpTestEnvironmentException unless SnmpUtils reports a test environment. It does not
        /// take the SessionAccess lock and does not check the session factory for null.
        /// </summary>
        public static void RemoveAllEntriesWithId(long pSensor)
        {
            if (SnmpUtils.IsTestEnvironment() == false)
                throw new SnmpTestEnvironmentException("Clean database possible only in test environment");

            NHibernate.ISession session  = WatchConfig.Instance.SessionFactory.OpenSession();

            try
            { 
                using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                {
                    var result = ( from ar in session.Query<NotificationItemSnmp>()
                                   where ar.SensorId == pSensor
                                   select ar ).ToList();

                    foreach (var item in result)
                    {
                        session.Delete(item);
                    }
                    // session.Transaction is the transaction begun above, so this commit covers
                    // all the deletes together.
                    session.Transaction.Commit();
                }
            }
            finally
            {
                // The session is closed by hand in finally, so it is released even when the query
                // or a delete throws.
                if (session != null)
                    session.Dispose();
            }
        }


        /// <summary>
        /// Replaces a sensor's stored item with pEntry: the first row found for the sensor is
        /// deleted and pEntry saved in one transaction, so both happen or neither does. Only that
        /// first row is removed; any further rows for the sensor stay.
        /// </summary>
        private static void WriteEntryAsUpdate(NotificationItemSnmp pEntry)
        {
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                try
                {
                    using(ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                        {
                            var result = ( from ar in session.Query<NotificationItemSnmp>()
                                           where ar.SensorId == pEntry.SensorId
                                           select ar ).ToList();

                            // With no existing row nothing is saved, so callers must check
                            // existence first, as WriteEntryInDB does.
                            if (result.Count == 0)
                                return;

                            session.Delete(result[0]);
                            session.Save  (pEntry   );
                            session.Transaction.Commit();
                        }
                    }
                }
                finally
                {
                }
            }
        }


        /// <summary>
        /// Returns true when at least one notification item has this sensor id; the parameter is
        /// compared against SensorId. All matching rows are loaded just to test the count, and no
        /// lock is taken.
        /// </summary>
        public static bool AlreadyExists(long pOid)
        {
            try
            {
                using (ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                {
                    using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                    {
                        var result = ( from ar in session.Query<NotificationItemSnmp>()
                                       where ar.SensorId == pOid
                                       select ar ).ToList();

                        if (result.Count == 0)
                            return false;
                        else
                            return true;
                    }
                }
            }
            finally
            {
            }
        }


        /// <summary>
        /// Routes to replace-one-row when the sensor already has an item and to SaveOrUpdate
        /// otherwise. Any exception from either path is logged at fatal level with only its message
        /// and then swallowed, so the caller cannot tell that the write failed.
        /// </summary>
        public static void WriteEntryInDB(NotificationItemSnmp pEntry)
        {
            try
            { 
                if (AlreadyExists(pEntry.SensorId) == true)
                    WriteEntryAsUpdate(pEntry);
                else
                    WriteAsSaveOrUpdate(pEntry);
            }
            catch (Exception ex)
            {
                s_logger.FatalFormat("Exception during saving notification item {0}", ex.Message);
            }
        }


        /// <summary>
        /// Writes the item under the SessionAccess lock; NHibernate's SaveOrUpdate chooses between
        /// insert and update from the entity's identifier and its mapping.
        /// </summary>
        private static void WriteAsSaveOrUpdate(NotificationItemSnmp pNotificationItem)
        {
            using (WatchConfig.Instance.SessionAccess.Lock)
            {
                try
                {
                    using(ISession session = WatchConfig.Instance.SessionFactory.OpenSession())
                    {
                        using (ITransaction transaction = session.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
                        {
                            session.SaveOrUpdate(pNotificationItem);
                            session.Transaction.Commit();
                        }
                    }
                }
                finally
                {
                }
            }
        }
    }
}
