/*
 * Turns SNMP traps that arrive on a port into results for an event-driven sensor.
 * LifetimeInitialize parses the TrapSource filter, opens a TrapSessionRegistry on TrapPort and
 * attaches two handlers, and LifetimeDestruct detaches them. A trap that passes the source,
 * enterprise and OID filters has its variables turned into a generated value list, which goes
 * through the class specification into SensorData and is processed as OK. Listener errors and
 * failures to open the socket are processed as ERROR. Both handlers take one lock, so traps are
 * handled one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Globalization;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SNMP.Adapter;
using Cysaren.ServerSentinel.SNMP.Enum;
using Jam.TemplateEngine;

using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors {

    [JoinedSubclass(0, ExtendsType = typeof(SnmpSensor))]
    [Key(1, Column = "SnmpSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_SnmpTrapSensor.html", TestButtonEnabled = true)]
    [TypeCategory(SensorCategory.None)]
    [DataContract]
    public class SnmpTrapSensor : SnmpSensor, IEventbasedSensor {

        //do not translate constant strings
        public const string cPropertyTrapPort = "TrapPort";
        public const string cTrapSource = "TrapSource";
        public const string cPropertyTrapFilter = "TrapFilter";
        public const string cPropertyCollectedTrap = "CollectedTraps";

        public const string cPropertyClassSpecification = "ClassSpecification";

        [DataMember]
        private readonly Object m_TrapReceivedLock = new Object();

        /// <summary>
        /// 162 is the standard SNMP trap port.
        /// </summary>
        private int m_TrapPort = 162;

        [Property, TemplateEngineSource(typeof(SnmpTrapSensor), cPropertyTrapPort, "Sensor")]
        [DataMember]
        public virtual int TrapPort {
            get { return m_TrapPort; }
            set { m_TrapPort = value; }
        }

        private string m_TrapSource = StringLookup.anh(18984);

        [Property(Length = 1200)]
        [ImportantProperty]
        [TemplateEngineSource(typeof(SnmpTrapSensor), cTrapSource, "Sensor")]
        [DataMember]
        public virtual string TrapSource {
            get { return m_TrapSource; }
            set { m_TrapSource = value; }
        }

        private string m_EnterpriseOid = string.Empty;

        [Property(Length = 1200)]
        [ImportantProperty]
        [TemplateEngineSource(typeof(SnmpTrapSensor), "EnterpriseOid", "Sensor")]
        [DataMember]
        public virtual string EnterpriseOid {
            get { return m_EnterpriseOid; }
            set { m_EnterpriseOid = value; }
        }

        /// <summary>
        /// Holds the OID filter. While the set is empty, any trap from an accepted source is taken
        /// and EnterpriseOid is not checked.
        /// </summary>
        [DataMember]
        private ICollection<string> m_Oids = new HashSet<String>();

        /// <summary>
        /// Because Oids has no setter, the nosetter access makes the mapper write the m_Oids field
        /// directly. The set is loaded eagerly through a join.
        /// </summary>
        [Set(Table = "SnmpTrapSensor_Oids",
            Access = "nosetter.pascalcase-m-underscore",
            Cascade = "save-update, replicate",
            Fetch = CollectionFetchMode.Join,
            Lazy = CollectionLazy.False)]
         [Key(1)]
         [Element(2, Column = "Oid", TypeType = typeof(string), Length = 1024)]
        [XmlIgnore]
        public virtual ICollection<string> Oids {
            get {
                return this.m_Oids;
            }
        }

         [XmlArray(ElementName = "Oids")]
        public virtual String[] OidsSerializable {
            get {
                var arr = m_Oids.ToArray();
                return arr;
            }
            // Adds to the existing set without clearing it, so loading into a sensor that already
            // has OIDs merges both lists. A null array is ignored.
            set {
                if (value == null)
                    return;
                m_Oids.AddRange(value);
            }
        }

        [XmlIgnore]
        public override SensorData SensorData {
            // Under SensorDataLock, a plain SnmpSensorData that has a Result is converted once
            // through GenerateInterface and stored back in the base. Later reads then take the
            // subclass branch and return it directly, and every other case returns the base data
            // unchanged.
            get {
                lock(SensorDataLock) {
                    SnmpSensorData baseSensorData = base.SensorData as SnmpSensorData;
                    if(baseSensorData == null) {
                        return base.SensorData;
                    }
                    if(baseSensorData.Result == null) {
                        return base.SensorData;
                    }
                    if (baseSensorData.GetType().IsSubclassOf(typeof(SnmpSensorData))) {
                        return baseSensorData;
                    }
                    SnmpSensorData sensorData = baseSensorData.GenerateInterface() as SnmpSensorData;
                    if (sensorData == null) {
                        return base.SensorData;
                    }
                    base.SensorData = sensorData;
                    return sensorData;
                }
            }
            set {
                base.SensorData = value;
            }
        }

        public override LifetimeOperation LifetimeOperation {
            get {
                return LifetimeOperation.EventCollector;
            }
        }

        protected override bool UseDefaultResponseTimeMechanism {
            get {
                return false;
            }
        }

        private TrapSessionRegistry m_TrapListener;

        private bool m_IsListening;
        public virtual bool IsListening {
            get { return m_IsListening; }
            set { m_IsListening = value; }
        }

        public override Condition CreateDefaultCondition() {
            ConditionRelation condition = new ConditionRelation {
                Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name),
                Criterion = new TrueCriterion()
            };

            condition.AssociatedActions.Add(Configuration.DefaultConfiguration.DefaultMailAction);

            return condition;
        }

        /// <summary>
        /// Returns false before any socket is opened if base initialization fails.
        /// </summary>
        public override bool LifetimeInitialize() {
            if(!base.LifetimeInitialize()) {
                return false;
            }
            // The cached address or range has to be refreshed before the listener starts
            // delivering traps to the source check.
            CheckTrapSource();
            try {
                m_TrapListener = new TrapSessionRegistry(TrapPort);
                m_TrapListener.TrapReceived += OnTrapReceived;
                m_TrapListener.ErrorOccurred += OnTrapReceivedError;
                m_TrapListener.Subscribe();
                IsListening = true;
            }
            catch(SocketException socketException) {
                LifetimeDestruct();
                SensorData = CreateSensorData();
                SensorData.ErrorMessage = socketException.GetExceptionMessage(StringLookup.anh(18997));
                SensorData.StatusFlag = SensorStatus.ERROR;
                ProcessSensorData(SensorData);
                return false;
            }
            return true;
        }

        private readonly Regex m_TrapAdressPattern = new Regex(StringLookup.anh(29236));
        private IPAddress m_IpAddress;
        private IPAddressRange m_AddressRange;
        /// <summary>
        /// Caches the parsed filter. The match-all value returns early, a literal address fills
        /// m_IpAddress, and text that matches the pattern fills m_AddressRange. Any other text
        /// leaves both unset, so no trap passes the source check. The cache changes only when
        /// LifetimeInitialize runs again.
        /// </summary>
        private void CheckTrapSource() {
            m_AddressRange = null;
            if (StringLookup.anh(18984).Equals(TrapSource)) {
                return;
            }
            if (IPAddress.TryParse(TrapSource, out m_IpAddress)) {
                return;
            }
            if (m_TrapAdressPattern.IsMatch(TrapSource)) {
                m_AddressRange = IPAddressRange.Parse(TrapSource);
            }
        }

        /// <summary>
        /// Returns at once when no listener exists. Otherwise the handlers are detached, the
        /// listener is unsubscribed and the field is cleared, so a later call also returns early.
        /// </summary>
        public override void LifetimeDestruct() {
            if(m_TrapListener == null) {
                return;
            }
            m_TrapListener.TrapReceived -= OnTrapReceived;
            m_TrapListener.ErrorOccurred -= OnTrapReceivedError;
            m_TrapListener.Unsubscribe();
            m_TrapListener = null;
            base.LifetimeDestruct();
        }

        /// <summary>
        /// Marks the current SensorData as failed under the trap lock, so an error cannot
        /// interleave with a trap that is being processed.
        /// </summary>
        private void OnTrapReceivedError(object sender, Exception ex) {
            lock(m_TrapReceivedLock) {
                SensorData.ErrorMessage = ex.GetExceptionMessage(StringLookup.anh(18997));
                SensorData.StatusFlag = SensorStatus.ERROR;
                ProcessSensorData(SensorData);
            }
        }

        private void OnTrapReceived(object pSender, SnmpTrapMessage data) {
            lock(m_TrapReceivedLock) {
                if(CheckSensorMatchReceivedTrapData(data) == false) {
                    return;
                }

                GeneratedValueList list = new GeneratedValueList();
                foreach (var node in data.Variables) {
                    // Each variable becomes a name, value and datatype entry, with the dots in its
                    // OID replaced, so 1.3.6.1.2.1 becomes 1_3_6_1_2_1.
                    var dotfreeOid = node.Oid.Replace('.', '_');
                    list.Add(new GeneratedValue(dotfreeOid, node.Data.ToString(), node.Data.Datatype.ToString()));
                }

                // A trap with no variables produces no result at all, not even an OK status.
                if(list.Count == 0) {
                    return;
                }

                // The serialized list goes through the class specification, and the result
                // replaces SensorData before it is processed as OK.
                SensorData = (SensorData)StartClassSpecifikation(list.ToString());
                SensorData.StatusFlag = SensorStatus.OK;
                ProcessSensorData(SensorData);
            }
        }
        
        protected void ProcessSensorData(SensorData pSensorData) {
            SubExecute(pSensorData, true, false, true);
        }

        /// <summary>
        /// Filters run in this order: source address; then acceptance at once if Oids is empty;
        /// then an exact EnterpriseOid match when one is set; then at least one variable OID found
        /// in Oids. With Oids {1.3.6.1.4.1.9}, a trap carrying 1.3.6.1.4.1.9 passes, but one
        /// carrying only 1.3.6.1.4.1.9.0 does not, because OIDs are compared as exact strings.
        /// </summary>
        private bool CheckSensorMatchReceivedTrapData(SnmpTrapMessage pMessage) {
            if (CheckTrapSource(pMessage.ClientIP) == false) {
                return false;
            }

            if (Oids.IsEmpty()) {
                return true;
            }

            if (!string.IsNullOrEmpty(EnterpriseOid) && !EnterpriseOid.Equals(pMessage.EnterpriseOid)) {
                return false;
            }

            if (pMessage.Variables.Any(x => Oids.Contains(x.Oid)) == false) {
                return false;
            }
            return true;
        }

        private bool CheckTrapSource(IPAddress pClientIp) {
            if (StringLookup.anh(18984).Equals(TrapSource)) {//allow all ip addresses
                return true;
            }

            // Compares only the values cached by the parameterless CheckTrapSource: the client
            // must equal the cached address or lie in the cached range.
            if (object.Equals(m_IpAddress, pClientIp) || (m_AddressRange != null && m_AddressRange.Contains(pClientIp))) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Locks the source and then the destination, copies the base data, and gives the
        /// destination its own copy of the OID set, so later edits to one sensor do not affect the
        /// other.
        /// </summary>
        public override void CopyTo(Sensor pDestinationSensor) {
            lock (this) {
                lock (pDestinationSensor) {
                    base.CopyTo(pDestinationSensor);
                    SnmpTrapSensor destination = (SnmpTrapSensor)pDestinationSensor;
                    //copy SnmpTrapSensor specific data
                    destination.m_Oids = new HashSet<string>(m_Oids);
                }
            }

        }

    }

}
