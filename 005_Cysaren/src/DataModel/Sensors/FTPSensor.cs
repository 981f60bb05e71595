/*
 * Describes a sensor that watches a file on an FTP server, as an abstract NHibernate joined
 * subclass of Sensor. Its connection settings (host, port, path, SSL flag, transfer mode and
 * credential) are mapped to columns and exposed as data contract members. Host, port, SSL and path
 * are also published to the template engine under the constant names below. The credential is held
 * both as an object and as its Guid, and the object setter keeps the two in step. This base check
 * does no network work and reports OK.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Net;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using NHibernate.Criterion;
using NHibernate.Type;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using LumiSoft.Net.FTP;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    /// The row shares its key with the Sensor table through the Sensor_Id column, so loading an
    /// FTPSensor joins both tables.
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof (Sensor))]
    [Key(1, Column = "Sensor_Id")]
    [SentinelObject(HelpUrl = "ftp.html")]
    [DataContractAttribute]
    public abstract class FTPSensor : Sensor, IHasCredential, IHasCredential<Credential>, IHasCredentialReadOnly<Credential>, IDescriptive
    {
        #region Fields (3) 

        /// <summary>
        /// These are the names under which the properties are registered with the template engine,
        /// so renaming one changes the name that templates must use.
        /// </summary>
        private const string PORT = "Port";
        /// <summary>
        ///     the host to connect to
        /// </summary>
        private const string HOST = "Host";
        /// <summary>
        ///     If true, use ssl
        /// </summary>
        private const string USESSL = "UseSSL";
        /// <summary>
        ///     the path of the file
        /// </summary>
        private const string PATH = "Path";
        /// <summary>
        /// Defaults to active mode and is persisted as the enum member's name, not its number,
        /// through EnumStringType.
        /// </summary>
        private FTP_TransferMode FTransferMode = FTP_TransferMode.Active;
        /// <summary>Backing field for the Host property</summary>
        private string FHost;
        /// <summary>
        /// Defaults to 21, the standard FTP control port.
        /// </summary>
        private int FPort = 21;
        /// <summary>Backing field for the Path property</summary>
        private string FPath;
        /// <summary>Backing field for the UseSSL property</summary>
        private bool FUseSSL;
        /// <summary>
        /// Guid of the credential; it is the only credential data written to XML, because the
        /// Credential property is marked XmlIgnore.
        /// </summary>
        private Nullable<Guid> FCredentialGuid;
        /// <summary>
        /// Credential object, loaded lazily through an NHibernate proxy from the NetworkCredentials
        /// column.
        /// </summary>
        private Credential FCredential;

        #endregion Fields 

        #region Properties (5) 

        /// <summary>
        ///     Gets/Sets the host
        /// </summary>
        [Property(Length = 1024)]
        [DataMember]
        [TemplateEngineSource(typeof (FTPSensor), FTPSensor.HOST, "Sensor")]
        [ImportantProperty]
        public virtual string Host
        {
            get
            {
                return FHost;
            }
            set
            {
                FHost = value;
            }
        }

        [Property]
        [DataMember]
        [TemplateEngineSource(typeof (FTPSensor), FTPSensor.PORT, "Sensor")]
        public virtual int Port
        {
            get
            {
                return FPort;
            }
            set
            {
                FPort = value;
            }
        }

        /// <summary>
        ///     Gets/Sets a value indicating whether use TLS or not
        /// </summary>
        [Property]
        [DataMember]
        [TemplateEngineSource(typeof (FTPSensor), FTPSensor.USESSL, "Sensor")]
        public virtual bool UseSSL
        {
            get
            {
                return FUseSSL;
            }
            set
            {
                FUseSSL = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the path of the file
        /// </summary>
        [Property]
        [DataMember]
        [TemplateEngineSource(typeof(FTPSensor), FTPSensor.PATH, "Sensor")]
        [ImportantProperty]
        public virtual string Path
        {
            get
            {
                return FPath;
            }
            set
            {
                FPath = value;
            }
        }

        /// <summary>
        ///     Gets/Sets the credential used for the connection
        /// </summary>
        [ManyToOne(0, Column = "NetworkCredentials", ClassType = typeof(Credential), Lazy = Laziness.Proxy)]
        [Visibility(Visibility.None)]
        [Browsable(false)]
        [XmlIgnore]
        [DataMember]
        public virtual Credential Credential
        {
            get
            {
                return FCredential;
            }
            set
            {
                FCredential = value;
                // Mirrors the Guid so that XML serialization, which writes only CredentialGuid,
                // stays in step, and assigning null clears the Guid as well. Setting
                // CredentialGuid directly does not load or replace the object.
                CredentialGuid = value != null ? value.Guid : (Nullable<Guid>)null;
            }
        }

        /// <summary>
        /// Serialized as the XML element Credential in place of the ignored object property.
        /// </summary>
        [XmlElement("Credential")]
        public virtual Nullable<Guid>CredentialGuid
        {
            get
            {
                return FCredentialGuid;
            }
            set
            {
                FCredentialGuid = value;
            }
        }
        
        /// <summary>
        /// Shown read-only in property grids, but code can still assign it.
        /// </summary>
        [ReadOnly(true)]
        [Property(TypeType = typeof(EnumStringType<FTP_TransferMode>))]
        [DataMember]
        public virtual FTP_TransferMode TransferMode
        {
            get { return FTransferMode; }
            set { FTransferMode = value; }
        }
        
        /// <summary>
        /// The sensor's target is the host alone; port and path are not part of it.
        /// </summary>
        [DataMember]
        public override string Target
        {
            get
            {
                return Host;
            }
        }
        #endregion Properties 

        #region Methods (1) 

        /// <summary>
        /// This base implementation opens no connection and returns a CheckResult with status OK,
        /// an empty message and no exception. Derived classes can override it.
        /// </summary>
        public override CheckResult Check()
        {
            //nothing todo
            return new CheckResult(SensorStatus.OK);
        }
   
        #endregion Methods 
    }
}
