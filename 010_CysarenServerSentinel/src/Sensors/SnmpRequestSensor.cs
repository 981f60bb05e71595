using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SNMP;
using Cysaren.ServerSentinel.SNMP.Adapter;
using Cysaren.ServerSentinel.SNMP.Enum;
using Cysaren.ServerSentinel.Sensors.General;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Sensors
{
    [SentinelObject(HelpUrl = "Sensors_SnmpRequestSensor.html")]
    [JoinedSubclass(0, ExtendsType = typeof(SnmpSensor))]
    [TypeCategory(Cysaren.ServerSentinel.Group.SensorCategory.Network)]
    [DataContract]
    [Key(1, Column = "SnmpSensor_Id")]
    public class SnmpRequestSensor : SnmpSensor, IHasSnmpV3Credential, IProvideInitialSetup, ISnmpConfig
    {
        public SnmpRequestSensor()
        {
            // Registered in the constructor so every instance, including loaded ones, writes OID
            // references after a persisted check.
            AfterPersistCheck += OnSensorSnmpAfterPersist;
        }

        /// <summary>
        /// The name of the IP property.
        /// </summary>
        public const string cPropertyIP = "IP";
        /// <summary>
        /// The name of the Port property.
        /// </summary>
        public const string cPropertyPort = "Port";
        /// <summary>
        /// The name of the Community property.
        /// </summary>
        public const string cPropertyCommunity = "Community";
        /// <summary>
        /// The name of the SNMPVersion property.
        /// </summary>
        public const string cPropertyVersion = "Version";
        /// <summary>
        /// The name of the OID property.
        /// </summary>
        public const string cPropertyOid = "Oid";

        private string m_IP;
        private int m_Port;
        private string m_Community;
        private SnmpProtocolVersion m_Version;
        private SnmpV3Credential m_Credential;
        private Guid? m_CredentialGuid;
        private ICollection<string> m_Oids = new HashSet<string>();

        /// <summary>
        ///     The ip address or hostname of the device to be monitored.
        /// </summary>
        /// <value>
        ///     The SNMP ip address or hostname .
        /// </value>
        [PropertyAttribute(Length = 1200)]
        [Category("3 SNMPSensor Properties")]
        [TemplateEngineSource(typeof(SnmpRequestSensor), "IP", "Sensor")]
        [ImportantProperty]
        [DataMember]
        public virtual string IP
        {
            get
            {
                // Never returns null. A missing value is replaced by an empty string and stored.
                if (m_IP == null)
                    m_IP = string.Empty;
                return m_IP;
            }
            set
            {
                m_IP = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     The SNMP port.
        /// </summary>
        /// <value>
        ///     The SNMP port.
        /// </value>
        [PropertyAttribute]
        [TemplateEngineSource(typeof(SnmpRequestSensor), "Port", "Sensor")]
        [DataMember]
        public virtual int Port
        {
            get { return m_Port; }
            set
            {
                m_Port = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     the SNMP community Name.
        /// </summary>
        /// <value>
        ///     The SNMP community.
        /// </value>
        [PropertyAttribute(Length = 1200)]
        [TemplateEngineSource(typeof(SnmpRequestSensor), "Community", "Sensor")]
        [DataMember]
        public virtual string Community
        {
            get
            {
                // Same rule as IP: a null community becomes an empty string.
                if (m_Community == null)
                    m_Community = string.Empty;
                return m_Community;
            }
            set
            {
                m_Community = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     The SNMP Version.
        /// </summary>
        /// <value>
        ///     The SNMP version.
        /// </value>
        [PropertyAttribute(TypeType = typeof(EnumStringType<SnmpProtocolVersion>))]
        [TemplateEngineSource(typeof(SnmpRequestSensor), "Version", "Sensor")]
        [DataMember]
        public virtual SnmpProtocolVersion SnmpVersion
        {
            get { return m_Version; }
            set
            {
                m_Version = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        ///     Gets or sets the OID list for SNMP.
        /// </summary>
        [Set(Table = "SnmpRequestSensor_Oids", Lazy = CollectionLazy.False, Access = "nosetter.pascalcase-m-underscore", Cascade = "save-update, replicate", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [Element(2, TypeType = typeof(string), Column = "Oid", Length = 1024)]
        [XmlIgnore]
        [DataMember]
        public virtual ICollection<string> Oids
        {
            get { return m_Oids; }
            // The incoming collection is copied into a new HashSet, so duplicates collapse and the
            // caller's collection is not kept.
            protected set { m_Oids = new HashSet<string>(value); }
        }

        /// <summary>
        /// Diese Eigenschaft nur für die Ausgabe von OID´s im Eigenschaftsraster
        /// </summary>
        [TemplateEngineSource(typeof(SnmpRequestSensor), "Oid", "Sensor")]
        [ImportantProperty]
        public virtual string OIDListToString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (string value in Oids)
                {
                    // The MIB name is shown when one is known, and the raw OID otherwise.
                    string temp = MIBAccess.Instance.GetNameByOid(value) ?? value;
                    sb.Append(temp).Append(Environment.NewLine);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        ///     Gets or sets the OIDs for the xml serialization.
        /// </summary>
        /// <value>
        ///     The OIDs Serializeble.
        /// </value>
        [XmlArray(ElementName = "Oids")]
        public virtual string[] OidsSerializable
        {
            get { return Oids.ToArray(); }
            set
            {
                if (value == null)
                    return;
                // Values are added to the existing set, not replacing it. Deserializing twice
                // merges lists, and a null array leaves the set unchanged.
                Oids.AddRange(value);
            }
        }

        /// <summary>
        ///     Use the default response time Mechanism. Thereby should be a response time for the snmp values be calculated.
        /// </summary>
        protected override bool UseDefaultResponseTimeMechanism
        {
            get { return true; }
        }

        /// <summary>
        ///     Gets the target of the monitoring task.
        /// </summary>
        /// <value>
        ///     The target of the monitoring task.
        /// </value>
        public override string Target
        {
            get { return IP; }
        }

        /// <summary>
        ///     Gets the sensor data.
        /// </summary>
        /// <value>
        ///     The sensor data.
        /// </value>
        [Browsable(false)]
        [XmlIgnore]
        public override SnmpSensorData SnmpSensorData
        {
            get { return (SnmpSensorData)SensorData; }
        }

        /// <summary>
        /// Gets or sets the credential.
        /// </summary>
        /// <value>
        /// The credential.
        /// </value>
        [ManyToOne(0, ClassType = typeof(SnmpV3Credential), Lazy = Laziness.False)]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [XmlIgnore]
        [DataMember]
        public virtual SnmpV3Credential Credential
        {
            get { return m_Credential; }
            set
            {
                m_Credential = value;
                // Keeps CredentialGuid in step with the credential object. A null credential
                // clears the GUID.
                CredentialGuid = value == null ? (Guid?)null : value.Guid;
            }
        }

        /// <summary>
        /// Gets or sets the credential GUID.
        /// </summary>
        /// <value>
        /// The credential GUID.
        /// </value>
        [XmlElement("Credential")]
        public virtual Guid? CredentialGuid
        {
            get { return m_CredentialGuid; }
            set { m_CredentialGuid = value; }
        }

        /// <summary>
        /// Remove an item from the OID List
        /// </summary>
        /// <param name="pItemOID"></param>
        /// <param name="pItemName"></param>
        public virtual void RemoveItemFromOidList(string pItemOID, string pItemName)
        {
            try
            {
                DialogResult toBeRemoveConditionOrDeleteClick = DialogResult.No;
                IList<ConditionRelation> relationConditionListForRemove = new List<ConditionRelation>();

                foreach (ConditionRelation condition in Rules)
                {
                    // A rule can name the value either by its display name or by the raw OID, so
                    // both are matched.
                    if (condition.PropertyName.Equals(pItemName) || condition.PropertyName.Equals(pItemOID))
                    {
                        relationConditionListForRemove.Add(condition);
                    }
                }

                if (relationConditionListForRemove.Count > 0)
                {
                    toBeRemoveConditionOrDeleteClick = MessageBox.Show(Properties.Resources.StringResource77, Properties.Resources.StringResource87,
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (toBeRemoveConditionOrDeleteClick != DialogResult.Yes)
                        return;

                    // Matching rules are collected first and removed here, because removing from
                    // Rules while iterating it would invalidate the enumeration.
                    foreach (var relationCondition in relationConditionListForRemove)
                    {
                        Rules.Remove(relationCondition);
                    }
                }

                // The change notification fires only when the OID was actually present. A
                // duplicate or unknown OID raises nothing.
                if (Oids.Remove(pItemOID))
                    OnPropertyChanged("OIDListToString");
            }
            finally
            {
                try
                {
                    // The sensor re-checks so the stored data reflects the new OID set. If the
                    // check throws, the data is reset to an empty SnmpSensorData instead of
                    // propagating.
                    Check();
                }
                catch (Exception)
                {
                    SensorData = new SnmpSensorData();
                }
            }
        }

        /// <summary>
        ///     Copies the current instance to the specified destination sensor. Used by the copy and past integration.
        /// </summary>
        /// <param name="pDestinationSensor">The destination sensor.</param>
        public override void CopyTo(Sensor pDestinationSensor)
        {
            // Locks are taken on the source first, then the destination. Two copies running in
            // opposite directions at the same time could deadlock.
            lock (this)
            {
                lock (pDestinationSensor)
                {
                    base.CopyTo(pDestinationSensor);

                    var sensor = (SnmpRequestSensor)pDestinationSensor;

                    // The destination receives its own set, so later edits to either sensor's OIDs
                    // do not affect the other.
                    sensor.m_Oids = new HashSet<string>(Oids);
                }
            }
        }

        public virtual void SetupInitialValues()
        {
            Port = 161;
            Community = "public";
            SnmpVersion = SnmpProtocolVersion.Version2;
            IP = "127.0.0.1";
            InitialStartup = true;
        }
        #region Check

        /// <summary>
        /// Runs after a check is persisted. It writes one OID reference row per result value so
        /// that rules can target those values.
        /// </summary>
        protected void OnSensorSnmpAfterPersist(object pSender, CheckEventArgs pArgs)
        {
            //Treat Save as link after the query, because we need columns (db columns) that are not known until the check!
            pArgs.PersistResult = true;
            // Persisting directly lets a rule be created on the new values right after the sensor
            // is added.
            pArgs.PersistDirectly = true; // so schnell wie möglich, damit direkt nach dem Anlegen eine Bedingung darauf angelegt werden kann

            // This reads SnmpSensorData.Result as set by Check, so it relies on Check having
            // stored the joined result string first.
            var result = new GeneratedValueList(SnmpSensorData.Result);

            foreach (var resu in result)
            {
                // The reference ties each key and type to the current SensorData.Id. The id must
                // already exist when this runs.
                var newOidEntry = new SnmpSensor_OIDReference(resu.Key, resu.Type, SensorData.Id);
                OIDReferenceAccess.WriteEntryInDB(newOidEntry);
            }
        }

        /// <summary>
        /// Returns Warning without contacting the device when no OIDs are configured. Socket and
        /// SNMP errors also return Warning. Any other exception propagates to the caller.
        /// </summary>
        public override CheckResult Check()
        {
            if (Oids.IsEmpty())
                return new CheckResult(Properties.Resources.StringResource41, SensorStatus.WARNING);

            IEnumerable<OidNode> oidData;
            try
            {
                var snmpAdapter = new PowerSnmpAdapter();
                {
                    snmpAdapter.Host = IP;
                    snmpAdapter.Port = Port;
                    snmpAdapter.Community = Community;
                    snmpAdapter.Version = SnmpVersion;
                    snmpAdapter.Credential = Credential;
                };

                // Every configured OID goes into one Get call. The null first argument and
                // CancellationToken.None mean this check cannot be cancelled from here.
                oidData = snmpAdapter.Get(null, CancellationToken.None, Oids.Select(s => new OidNode(s)).ToArray());
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                return new CheckResult(sex.Message, sex, SensorStatus.WARNING);
            }
            catch (SnmpException sex)
            {
                return new CheckResult(sex.Message, sex.InnerException, SensorStatus.WARNING);
            }

            // Result is cleared before the new values are built. Results from the previous run
            // then remain only on the old SensorData object, which is replaced below.
            SnmpSensorData.Result = string.Empty;

            var result = new GeneratedValueList();
            foreach (var dat in oidData)
            {
                // Dots in an OID are replaced by underscores to build the value key. For example
                // "1.3.6.1.2.1.1.3.0" becomes "1_3_6_1_2_1_1_3_0". So the key carries no dots and
                // the OID shape stays readable.
                var key = dat.Oid.Replace('.', '_');
                result.Add(new GeneratedValue(key, dat.Data.ToString(), dat.Datatype));
            }
            // The class specification is only filled from the first successful result. Later
            // checks keep it even if the OID set changes, so removing or adding OIDs does not
            // rewrite it here.
            if (string.IsNullOrEmpty(ClassSpecification)) ClassSpecification = result.ToString();

            var classSpecifier = CreateClassSpecifier(result);
            SnmpSensorData data;
            if (classSpecifier != null)
            {
                // When a class specifier exists, the data object is a generated type and the
                // values are applied through it. Otherwise the plain sensor data is created.
                // Either way Result is set afterwards.
                data = CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this) as SnmpSensorData;
                classSpecifier.ApplyData(data, classSpecifier.PropertyDefinitionData);
            }
            else
                data = CreateSensorData() as SnmpSensorData;
            
            data.Result = result.ToString();
            SensorData = data;

            return new CheckResult(SensorStatus.OK);
        }
        #endregion
    }
}
