/*
 * Defines a persisted action that writes a set of OID values to an SNMP agent when it runs. The
 * connection settings (host, port, community, protocol version, optional V3 credential) and the
 * OID set are mapped for NHibernate and data contracts. XML serialization skips the object members
 * and uses CredentialGuid and OidsSerializable instead. Execute first defers to the base Action,
 * and only when that returns OK does it check that the OID set is non-empty. It then builds a
 * PowerSnmpAdapter from the settings, hands it the whole set through Set, and turns socket and
 * SNMP errors into failed results.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Extensions;
using Cysaren.ServerSentinel.General;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SNMP;
using Cysaren.ServerSentinel.SNMP.Adapter;
using Cysaren.ServerSentinel.SNMP.Enum;
using NHibernate.Mapping.Attributes;
using NHibernate.Type;
using System;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Actions
{
    [JoinedSubclass(0, ExtendsType = typeof(Action))]
    [Key(1, Column = "Action_Id")]
    [SentinelObject(HelpUrl = "Actions_SnmpAction.html")]
    [TypeCategory(ActionCategory.Network)]
    [DataContract]
    public class ActionSnmp : Action, IHasSnmpV3Credential, ISnmpConfig
    {
        private string ip = string.Empty;
        private int port = 161;
        private string community = string.Empty;
        /// <summary>
        /// A HashSet, so adding a node whose Oid is already present is ignored, since ActionOidNode
        /// equality is by Oid. The field is readonly, and NHibernate reaches it through the
        /// nosetter access declared on Oids.
        /// </summary>
        [DataMember]private readonly ICollection<ActionOidNode> m_Oids = new HashSet<ActionOidNode>();
        private static readonly ILog Log = LogManager.GetLogger(typeof(ActionSnmp));

        /// <summary>
        /// Each default is assigned through its property setter, so the setters' OnPropertyChanged
        /// calls run for these values too.
        /// </summary>
        public ActionSnmp()
        {
            Port = 161;
            Community = "public";
            SnmpVersion = SnmpProtocolVersion.Version2;
            IP = string.Empty;
        }

        /// <summary>
        /// Name or Ip Address of the Server to execute against
        /// </summary>
        [Property(Length = 1200)]
        [DataMember]
        public virtual string IP
        {
            get
            {
                // A null assigned through the setter is replaced by an empty string on first read
                // and stored back, so this getter never returns null.
                if (ip == null)
                    ip = string.Empty;

                return ip;
            }
            set
            {
                ip = value;
                OnPropertyChanged("IP");
            }
        }

        /// <summary>
        /// Port of the Server to execute against
        /// </summary>
        [Property]
        [DataMember]
        public virtual int Port
        {
            get { return port; }
            set
            {
                port = value;
                OnPropertyChanged("Port");
            }
        }

        /// <summary>
        /// Community String
        /// </summary>
        [Property(Length = 1200)]
        [DataMember]
        public virtual string Community
        {
            get
            {
                return community;
            }
            set
            {
                community = value;
                OnPropertyChanged("Community");
            }
        }

        /// <summary>
        /// What version of SNMP this is confirguarable for
        /// </summary>
        [Property(TypeType = typeof(EnumStringType<SnmpProtocolVersion>))]
        [TypeConverter(typeof(EnumLocalizationConverter))]
        [DataMember]
        public virtual SnmpProtocolVersion SnmpVersion
        {
            get
            {
                return snmpVersion;
            }
            set
            {
                snmpVersion = value;
                OnPropertyChanged("SnmpVersion");
            }
        }

        /// <summary>
        /// SNMP V3 credential
        /// </summary>
        [ManyToOne(0, ClassType = typeof(SnmpV3Credential), Lazy = Laziness.Proxy, Cascade = "save-update")]
        [Visibility(Visibility.Always)]
        [XmlIgnore]
        [DataMember]
        public virtual SnmpV3Credential Credential
        {
            get
            {
                return credential;
            }
            set
            {
                credential = value;
                // Keeps CredentialGuid in step with Credential, because XML serialization ignores
                // Credential and records only the Guid. Setting CredentialGuid by itself does not
                // change Credential.
                CredentialGuid = value != null ? value.Guid : (Guid?)null;
            }
        }

        [XmlElement("Credential")]
        [Browsable(false)]
        public virtual Guid? CredentialGuid
        {
            get
            {
                return credentialGuid;
            }
            set
            {
                credentialGuid = value;
            }
        }

        private Guid? credentialGuid;
        private SnmpV3Credential credential;
        private SnmpProtocolVersion snmpVersion;

        /// <summary>
        /// Mapped as a non-lazy, join-fetched set of composite elements in ActionSnmp_Oids. Only
        /// the Oid and Data columns are mapped, so Name is not among the stored properties.
        /// </summary>
        [Set(0, Table = "ActionSnmp_Oids", Lazy = CollectionLazy.False, Access = "nosetter.pascalcase-m-underscore", Fetch = CollectionFetchMode.Join)]
        [Key(1)]
        [CompositeElement(2, ClassType = typeof(ActionOidNode))]
        [Property(3, Name = "Oid", Length = 1024)]
        [Property(4, Name = "Data", Length = 1024)]
        [XmlIgnore]
        public virtual ICollection<ActionOidNode> Oids
        {
            get
            {
                return m_Oids;
            }
        }

        [Browsable(false)]
        [XmlArray("Oids")]
        public virtual ActionOidNode[] OidsSerializable
        {
            // Returns a fresh array each time, so changes to the array do not reach Oids.
            get
            {
                return Oids.ToArray();
            }
            // Adds to the existing entries rather than replacing them. A null array leaves the set
            // unchanged, and entries that repeat an Oid are dropped by the set.
            set
            {
                if (value == null)
                    return;

                var oids = value;
                for (int i = 0; i < oids.Length; i++)
                    Oids.Add(oids[i]);
            }
        }

        public override ActionResult Execute(Sensor pSensor, Conditions.Condition pActionCondition)
        {
            // The base result gates the SNMP call, and any non-OK result is returned unchanged.
            var actionResult = base.Execute(pSensor, pActionCondition);
            if (actionResult.Type == ActionResultTypes.OK)
            {
                if (Oids.IsEmpty())
                {
                    // An empty set fails before any adapter is created.
                    return ActionResult.Failed(Properties.Resources.ExceptionSnmpNoOids);
                }
                
                // A new adapter is built on every run from the current property values.
                var client = new PowerSnmpAdapter
                    {
                        Host = IP,
                        Port = Port,
                        Community = Community,
                        Credential = Credential,
                        Version = SnmpVersion
                    };

                try
                {
                    client.Set(Oids);
                    return ActionResult.Successful();
                }
                catch (SocketException socketException)
                {
                    return ActionResult.Failed(socketException);
                }
                catch (SnmpException snmpException)
                {
                    Log.Error("Failed to Execute SNMP Action", snmpException);
                    return ActionResult.Failed(snmpException);
                }
            }
            return actionResult;
        }

        public override string ExecuteDescription
        {
            get
            {
                // Reads the ip and port fields directly rather than IP, then formats with the
                // invariant culture. The OIDs are listed as Name=Data pairs joined by commas.
                return Properties.Resources.StringResource10.FormatString(System.Globalization.CultureInfo.InvariantCulture, ip, port, Oids.ToString(oid => string.Format("{0}={1}", oid.Name, oid.Data), ","));
            }
        }
    }
}
