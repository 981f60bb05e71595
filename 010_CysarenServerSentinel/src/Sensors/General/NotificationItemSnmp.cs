/*
 * Persists an SNMP notification item as a joined subclass of NotificationItem, keyed by
 * NotificationItem_Id. The result text is stored only as a UTF-16 blob in ResultBytes, which
 * Result encodes and decodes on each access. A sensor id and a creation timestamp column are
 * stored with it.
 */
using System;
using System.ComponentModel;
using System.Text;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Management;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors.General {

    [JoinedSubclass(0, ExtendsType = typeof(NotificationItem))]
    [Key(1, Column = "NotificationItem_Id")]
    public class NotificationItemSnmp : NotificationItem {

        [ReadOnly(true), Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual string Result {
            // Decodes with the same UTF-16 encoding the setter and constructor use, so an unset
            // blob yields null rather than an empty string.
            get {
                byte[] reasonBytes = ResultBytes;
                if (reasonBytes == null) {
                    return null;
                }
                return Encoding.Unicode.GetString(reasonBytes);
            }
            set {
                ResultBytes = Encoding.Unicode.GetBytes(value);
            }
        }

        private byte[] m_Result;
        [Visibility(Visibility.None)]
        [Property(Type = "BinaryBlob")]
        public virtual byte[] ResultBytes {
            get { return m_Result; }
            set { m_Result = value; }
        }

        private long m_SensorId = -1;
        [Property]
        public virtual long SensorId {
            get { return m_SensorId; }
            set { m_SensorId = value; }
        }

        /// <summary>
        /// Defaults to the time the object is built. The three-argument constructor overwrites it,
        /// even with null, and the protected setter keeps other classes from changing it.
        /// </summary>
        private DateTime? m_Timestamp = DateTime.Now;

        [Property(Column = "CreationTimeStamp")]
        [Browsable(false)]
        public virtual DateTime? Timestamp {
            get { return m_Timestamp; }
            protected set { m_Timestamp = value; }
        }

        public NotificationItemSnmp() {
        }

        public NotificationItemSnmp(string pResult, long pSensorId, DateTime? pTimestamp) :this() {
            ResultBytes = Encoding.Unicode.GetBytes(pResult);
            SensorId = pSensorId;
            Timestamp = pTimestamp;
        }

    }

}
