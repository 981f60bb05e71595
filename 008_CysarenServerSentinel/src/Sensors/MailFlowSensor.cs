using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using Cysaren.DataModel.Sensors;
using Jam.Diagnostics.Logging;
using Jam.ResourceUtils;
using Jam.TemplateEngine;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;
using NHibernate.Mapping.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using Cysaren.DataModel.Attributes;
using Jam.Net;
using Jam.Net.Mail;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using LumiSoft.Net;
using LumiSoft.Net.AUTH;
using LumiSoft.Net.Mime;
using LumiSoft.Net.POP3;
using LumiSoft.Net.POP3.Client;
using MailMessage = System.Net.Mail.MailMessage;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Sensor that check the mail flow over SMTP and inbox (IMAP4/POP3).
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(NetworkAuthenticateSensor))]
    [Key(Column = "NetworkAuthenticateSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_MailFlowSensor.html")]
    [TypeCategory(SensorCategory.Mail)]
    [DataContract]
    public partial class MailFlowSensor : NetworkAuthenticateSensor, ISecondCredential
    {
        const string SmtpHostName = "SmtpHost";
        const string SmtpPortName = "SmtpPort";
        const string SenderEmailAddressName = "SenderEmailAddress";
        const string RecipientEmailAddressName = "RecipientEmailAddress";
        const string IncomingMailServerProtocolName = "IncomingMailServerProtocol";
        private ServerSentinel.Net.Credential _smtpNetworkCredentials;
        /// <summary>
        /// Starts empty rather than null, so SettingsHints can be enumerated before SettingsInvalid
        /// has ever been read.
        /// </summary>
        private string[] _settingsHints = new string[0];
        private static readonly ILog Log = LogManager.GetLogger(typeof(MailFlowSensor));
        
        public MailFlowSensor()
        {
            // The defaults pair encrypted SMTP with encrypted IMAP. If the protocol is changed to
            // POP3, RemotePort and the SSL mode must be changed with it, because nothing here
            // adjusts them.
            SmtpPort = WellKnownPorts.SMTP_SSL;
            IncomingMailServerProtocol = InboxProtocol.IMAP;
            SmtpSslMode = SslMode.SSL;
            IncomingMailServerSslMode = SslMode.SSL;
            // The value is in seconds.
            IncomingMailServerTimeout = 30;
            RemotePort = WellKnownPorts.IMAP4_SSL;
        }

        /// <summary>
        /// Gets or sets the incoming mail server protocol. Default is IMAP.
        /// </summary>
        /// <value>The incoming mail server protocol.</value>
        [Property, DataMember]
        [TemplateEngineSource(typeof(MailFlowSensor), IncomingMailServerProtocolName, "Sensor")]
        public virtual InboxProtocol IncomingMailServerProtocol { get; set; }

        /// <summary>
        /// Get or sets a value indicating whether we should use a secure socket layer (TLS/SSL) for the incoming mail protocol.
        /// </summary>
        /// <value>The SSL mode used for the incoming mail protocol.</value>
        [Property, DataMember]
        public virtual SslMode IncomingMailServerSslMode { get; set; }

        /// <summary>
        /// Gets or sets the incoming mail server timeout (in seconds). Default is 30 seconds.
        /// </summary>
        /// <value>The incoming mail server timeout.</value>
        [Property, DataMember]
        public virtual int IncomingMailServerTimeout { get; set; }

        /// <summary>
        /// Gets or sets the recipient email address.
        /// </summary>
        [Property(), DataMember]
        [TemplateEngineSource(typeof(MailFlowSensor), RecipientEmailAddressName, "Sensor")]
        [ImportantProperty]
        public virtual string RecipientEmailAddress { get; set; }

        /// <summary>
        /// Gets or sets the sender email address.
        /// </summary>
        [Property(Length = 1024), DataMember]
        [TemplateEngineSource(typeof(MailFlowSensor), SenderEmailAddressName, "Sensor")]
        public virtual string SenderEmailAddress { get; set; }

        /// <summary>
        /// Gets the settings hints.
        /// </summary>
        /// <value>The settings hints.</value>
        public override System.Collections.Generic.IEnumerable<string> SettingsHints
        {
            get { return _settingsHints; }
        }

        /// <summary>
        /// Gets a value indicating whether this object is valid. See <see cref="SettingsStatus"/> for more information.
        /// </summary>
        /// <value>
        ///     <see cref="SettingsStatus"/>.<see cref="SettingsStatus.None"/> if the settings are valid;
        /// otherwise a value that indicate which setting is invalid.
        /// </value>
        public override SettingsStatus SettingsInvalid
        {
            get
            {
                var hints = new System.Collections.Generic.List<string>();
                SettingsStatus result = SettingsStatus.None;
                
                // This getter fills SettingsHints as a side effect, so the hints reflect the last
                // time SettingsInvalid was read. No check adds a hint here, so the result is
                // always None and the hints always empty.
                _settingsHints = hints.ToArray();
                return result;
            }
        }

        /// <summary>
        /// Gets or sets the SMTP host name.
        /// </summary>
        /// <value>The name of the SMTP host.</value>
        [Property(Length = 255), DataMember]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), SmtpHostName, "Sensor")]
        [ImportantProperty]
        public virtual string SmtpHost { get; set; }

        /// <summary>
        /// Gets or sets the network credentials used to access the SMTP server.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public virtual ServerSentinel.Net.Credential SmtpNetworkCredentials
        {
            // Both properties read and write through the explicit ISecondCredential members, so
            // the public accessors and the interface always share one backing value.
            get { return ((ISecondCredential) this).Credential; }
            set { ((ISecondCredential) this).Credential = value; }
        }
        
        /// <summary>
        /// Gets or sets the unique identifier of the <see cref="SmtpNetworkCredentials"/>.
        /// </summary>
        [XmlElement("SmtpCredential")]
        public virtual Guid? SmtpNetworkCredentialsGuid
        {
            get { return ((ISecondCredential)this).CredentialGuid; }
            set { ((ISecondCredential)this).CredentialGuid = value; }
        }

        
        /// <summary>
        /// Gets or sets the SMTP port.
        /// </summary>
        /// <value>The SMTP port.</value>
        [Property, DataMember]
        [TemplateEngineSource(typeof(NetworkAuthenticateSensor), SmtpPortName, "Sensor")]
        [ImportantProperty]
        public virtual int SmtpPort { get; set; }

        /// <summary>
        /// Get or sets a value indicating whether we should use a secure socket layer (TLS/SSL).
        /// </summary>
        /// <value>The SSL mode used for SMTP.</value>
        [Property, DataMember]
        public virtual SslMode SmtpSslMode { get; set; }

        /// <summary>
        /// Needed for the <see cref="ISecondCredential"/> interface.
        /// </summary>
        [ManyToOne(Name = "SmtpNetworkCredentials", ClassType = typeof(ServerSentinel.Net.Credential), Lazy = Laziness.Proxy, Cascade = "save-update")]
        [Visibility(Visibility.Always)]
        [Browsable(false)]
        [DataMember]
        Net.Credential ISecondCredential.Credential
        {
            get { return _smtpNetworkCredentials; }
            set
            {
                _smtpNetworkCredentials = value;
                ((ISecondCredential)this).CredentialGuid = value != null ? value.Guid : (Guid?)null;
            }
        }

        /// <summary>
        /// Needed for the <see cref="ISecondCredential"/> interface.
        /// </summary>
        Guid? ISecondCredential.CredentialGuid { get; set; }

        /// <summary>
        /// Creates the sensor data object.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            // The data type must be MailFlowSensorData, because the inbox check reports through
            // its EmailArrived flag.
            return new MailFlowSensorData();
        }

        /// <summary>
        /// Performs the check.
        /// </summary>
        /// <returns></returns>
        public override CheckResult Check()
        {
            // A fresh GUID in the subject lets the inbox check pick out this run's message from
            // earlier test mails and from any other sensor sending to the same mailbox.
            string subject = "ServerSentinel " + Guid.NewGuid();
            DateTime date = DateTime.Now;
            // Truncates the timestamp to whole seconds, because mail dates carry no sub-second
            // part. For example, 12:00:05.734 becomes 12:00:05, so a message stamped at that
            // second still compares as not earlier than the start time.
            date = date.AddTicks(-(date.Ticks % TimeSpan.TicksPerSecond));
            var checkResult = new CheckResult(SensorStatus.UNKNOWN);

            // Only these exception types become an Error result. Any other exception leaves this
            // method and SensorData.StatusFlag is not updated.
            try
            {
                // First check SMTP
                SmtpSend(subject);

                // Then check the inbox to see incoming email
                InboxProtocol protocol = IncomingMailServerProtocol;
                // An IncomingMailServerProtocol value that matches neither case leaves the result
                // at UNKNOWN, so no inbox is checked even though the message was already sent.
                switch (protocol)
                {
                    case InboxProtocol.POP3:
                        // POP3 gets the start time as well as the subject; IMAP is given only the
                        // subject.
                        checkResult = Pop3Check(subject, date);
                        break;
                    case InboxProtocol.IMAP:
                        checkResult = ImapCheck(subject);
                        break;
                }
            }
            catch (SendMailFailedException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (AuthenticationException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (SslHandshakeException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (System.IO.IOException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }
            catch (ArgumentException ex)
            {
                checkResult = new CheckResult(ex.Message, ex, SensorStatus.ERROR);
            }


            // The stored data takes the same status that is returned, so stored history and the
            // live result agree.
            SensorData.StatusFlag = checkResult.Status;

            return checkResult;
        }

        /// <summary>
        /// Keys compare case-insensitively, so names that differ only in letter case map to the
        /// same lock object.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, object> ExecutionLocks = new System.Collections.Concurrent.ConcurrentDictionary<string, object>(StringComparer.OrdinalIgnoreCase);
    }


    // The mappings below repeat MailFlowSensorDataMapping.cs, MailFlowSensorDataResourceMapping.cs and
    // MailFlowSensorResourceMapping.cs, the fuller copies, which are built (DESIGN.md, versions of one thing).
#if false
    #region Mapping

    /// <summary>
    /// Mapping class for the <see cref="MailFlowSensor"/>.
    /// </summary>
    public class MailFlowSensorDataMapping : UnionSubclassMapping<MailFlowSensorData>
    {
        /// <summary>
        /// Performs the mapping.
        /// </summary>
        public MailFlowSensorDataMapping()
        {
            // Persists EmailArrived with NHibernate's default column settings.
            Property(x => x.EmailArrived);
        }
    }

    #endregion

    #region ResourceMapping


    /// <ignore/>
    public class MailFlowSensorDataResourceMapping : ResourceMapping<MailFlowSensorData>
    {
        /// <ignore/>
        public MailFlowSensorDataResourceMapping()
            : base()
        {
            Member(x => x.EmailArrived, z => { z.DisplayName = MailFlowSensorDataResources.Property_EmailArrived_DisplayName; z.Description = MailFlowSensorDataResources.Property_EmailArrived_Description; });
        }

    }

    /// <ignore/>
    public class MailFlowSensorResourceMapping : ResourceMapping<MailFlowSensor>
    {
        /// <ignore/>
        public MailFlowSensorResourceMapping()
            : base()
        {
            Member(x => x.IncomingMailServerProtocol, z => { z.DisplayName = MailFlowSensorResources.Property_IncomingMailServerProtocol_DisplayName; z.Description = MailFlowSensorResources.Property_IncomingMailServerProtocol_Description; });
            Member(x => x.IncomingMailServerSslMode, z => { z.DisplayName = MailFlowSensorResources.Property_IncomingMailServerSslMode_DisplayName; z.Description = MailFlowSensorResources.Property_IncomingMailServerSslMode_Description; });
            Member(x => x.IncomingMailServerTimeout, z => { z.DisplayName = MailFlowSensorResources.Property_IncomingMailServerTimeout_DisplayName; z.Description = MailFlowSensorResources.Property_IncomingMailServerTimeout_Description; });
            Member(x => x.RecipientEmailAddress, z => { z.DisplayName = MailFlowSensorResources.Property_RecipientEmailAddress_DisplayName; z.Description = MailFlowSensorResources.Property_RecipientEmailAddress_Description; });
            Member(x => x.SenderEmailAddress, z => { z.DisplayName = MailFlowSensorResources.Property_SenderEmailAddress_DisplayName; z.Description = MailFlowSensorResources.Property_SenderEmailAddress_Description; });
            Member(x => x.SmtpHost, z => { z.DisplayName = MailFlowSensorResources.Property_SmtpHost_DisplayName; z.Description = MailFlowSensorResources.Property_SmtpHost_Description; });
            Member(x => x.SmtpNetworkCredentials, z => { z.DisplayName = MailFlowSensorResources.Property_SmtpNetworkCredentials_DisplayName; z.Description = MailFlowSensorResources.Property_SmtpNetworkCredentials_Description; });
            Member(x => x.SmtpPort, z => { z.DisplayName = MailFlowSensorResources.Property_SmtpPort_DisplayName; z.Description = MailFlowSensorResources.Property_SmtpPort_Description; });
            Member(x => x.SmtpSslMode, z => { z.DisplayName = MailFlowSensorResources.Property_SmtpSslMode_DisplayName; z.Description = MailFlowSensorResources.Property_SmtpSslMode_Description; });
        }
    }
    #endregion
#endif
}
