/*
 * Maps one row that links a sensor data record id to an object identifier and its type, persisted
 * through NHibernate attribute mapping. The Id is generated natively, and -1 marks a row that has
 * not been saved. A computed unique column joins the record id and the identifier so the database
 * holds at most one row for each pair.
 */
using System;

using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SNMP.Enum;

using NHibernate.Mapping.Attributes;



namespace Cysaren.ServerSentinel.Sensors.General {
    [Class]
    public class SnmpSensor_OIDReference {
        /// <summary>
        /// ObjectType keeps its empty-string field default, and the record id starts at -1 like Id.
        /// </summary>
        public SnmpSensor_OIDReference() {
            ObjectIdentifier = string.Empty;
            ReferencedSensorData = -1;
        }

        /// <summary>
        /// A reference from the sensor data record with the given id to one object identifier and
        /// its type, as written after each check.
        /// </summary>
        public SnmpSensor_OIDReference(string pObjectIdentifier, string pObjectType, long pReferencedSensorData) {
            ObjectIdentifier = pObjectIdentifier;
            ObjectType = pObjectType;
            ReferencedSensorData = pReferencedSensorData;
        }

        private long m_Id = -1;

        [Id(0, Name = "Id", Type = "Int64", UnsavedValue = "-1", Column = "Id", Length = 10), Generator(1, Class = "native")]
        public virtual long Id {
            get {
                return m_Id;
            }
            set {
                m_Id = value;
            }
        }

        private long m_ReferencedSensorData = -1;

        [Property]
        public virtual long ReferencedSensorData {
            get {
                return m_ReferencedSensorData;
            }

            set {
                m_ReferencedSensorData = value;
            }
        }
        private string m_ObjectIdentifier = string.Empty;

        [Property]
        public virtual string ObjectIdentifier {
            get {
                return m_ObjectIdentifier;
            }

            set {
                m_ObjectIdentifier = value;
            }
        }
        private string m_ObjectType = string.Empty;

        [Property]
        public virtual string ObjectType {
            get {
                return m_ObjectType;
            }

            set {
                m_ObjectType = value;
            }
        }

        [Property(Unique = true)]
        public virtual string UniqueConstraintColumn {
            get {
                return ReferencedSensorData + StringLookup.anh(19187) + ObjectIdentifier;
            }
            set { }
        }
    }

}
