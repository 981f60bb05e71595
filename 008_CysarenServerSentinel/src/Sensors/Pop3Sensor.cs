using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Net.Mail;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using LumiSoft.Net;
using LumiSoft.Net.IMAP.Client;
using MailKit.Net.Pop3;
using MailKit.Security;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Checks a given POP3 mailbox for the presence of mail
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
    [Key(1, Column = "NetworkAuthenticateSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_Pop3Sensor.html")]
    [TypeCategory(SensorCategory.Mail)]
    [DataContract]
    public class Pop3Sensor : NetworkAuthenticateSensor
    {
        #region Private static fields
        private static readonly ILog _logger = LogManager.GetLogger(typeof(Pop3Sensor));
        #endregion

        #region Public properties
        /// <summary>
        /// Use SSL
        /// </summary>
        [XmlIgnore]
        public override bool UseSSL
        {
            get
            {
                return base.UseSSL;
            }

            set
            {
                base.UseSSL = value;
            }
        }

        /// <summary>
        /// Use TLS
        /// </summary>
        [Property(0)]
        [XmlIgnore]
        public virtual bool UseTLS { get; set; }

        [DefaultValue(SslMode.None)]
        [DataMember]
        public virtual SslMode Encryption
        {
            get
            {
                // SSL wins over TLS when both flags are set, as in the IMAP sensor.
                if (UseSSL)
                {
                    return SslMode.SSL;
                }

                if (UseTLS)
                {
                    return SslMode.TLS;
                }

                return SslMode.None;
            }

            set
            {
                // An unchanged mode returns early so both flags keep their current values.
                if (Encryption == value)
                {
                    return;
                }

                // At most one flag ends up true; SslMode.None clears both.
                UseSSL = value == SslMode.SSL;
                UseTLS = value == SslMode.TLS;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the Pop3Sensor class.
        /// </summary>
        public Pop3Sensor()
        {
            RemoteHost = "localhost";
            // UseSSL is set directly in the constructor, giving implicit SSL on the POP3-over-SSL
            // port below.
            UseSSL = true;
            RemotePort = WellKnownPorts.POP3_SSL;
        }
        
        public override SensorData CreateSensorData()
        {
            return new Pop3SensorData();
        }

        /// <summary>
        /// Connects to the POP3 server (plain, SSL or STLS) and records the greeting and the CAPA list; with a
        /// credential it logs in and records the number and total size of the messages (STAT). Without a
        /// credential only the connection is checked. No message is read or deleted.
        /// </summary>
        public override CheckResult Check()
        {
            Pop3SensorData data = (Pop3SensorData)SensorData;

            using (MailProtocolRecorder recorder = new MailProtocolRecorder(new MailKitLogger(_logger)))
            using (Pop3Client client = new Pop3Client(recorder))
            {
                try
                {
                    client.ServerCertificateValidationCallback = ValidateRemoteCertificate;
                    try
                    {
                        client.Connect(RemoteHost, RemotePort, Encryption.ToSecureSocketOptions());
                    }
                    catch (NotSupportedException e)
                    {
                        // STLS was asked of a server that does not offer it.
                        string message = Pop3SensorResources.Exception_NoSupportOfTLS.FormatString(RemoteHost, e.Message);
                        _logger.Info(message);
                        return new CheckResult(message, e, SensorStatus.ERROR);
                    }

                    data.GreetingsText = string.Join(Environment.NewLine, recorder.Greeting.Select(SslModeExtensions.ReplyText));

                    // The last CAPA reply counts (after STLS the client asks again): "+OK", the capabilities, ".".
                    // A server without CAPA answers -ERR, and the list stays empty.
                    IList<string> capa = recorder.GetLastReply("CAPA");
                    bool capaAnswered = capa != null && capa.Count > 0 && capa[0].StartsWith("+OK", StringComparison.Ordinal);
                    data.ExtendedCapabilities = capaAnswered
                                                    ? string.Join(Environment.NewLine, capa.Skip(1).Where(x => x != "."))
                                                    : string.Empty;
                    if (!capaAnswered)
                    {
                        _logger.InfoFormat(Pop3SensorResources.Warning_CapaFailed, RemoteHost);
                    }

                    if (Credential == null)
                    {
                        client.Disconnect(true);
                        return new CheckResult(SensorStatus.OK);
                    }

                    // A server that lists its capabilities and offers no way to log in (USER, APOP or SASL) is
                    // reported as such rather than tried.
                    if (capaAnswered && (client.Capabilities & (Pop3Capabilities.User | Pop3Capabilities.Apop | Pop3Capabilities.Sasl)) == 0)
                    {
                        string message = Pop3SensorResources.Error_NoUserCapability.FormatString(RemoteHost);
                        _logger.Info(message);
                        client.Disconnect(true);
                        return new CheckResult(message, SensorStatus.ERROR);
                    }

                    client.Authenticate(Credential.Username, Credential.PasswordPlain);
                    data.NumberOfMessagesTotal = client.Count;
                    data.SizeMessagesTotal = client.Size;

                    client.Disconnect(true);
                    return new CheckResult(SensorStatus.OK);
                }
                catch (SocketException e)
                {
                    return NotReachable(e);
                }
                catch (IOException e)
                {
                    return NotReachable(e);
                }
                catch (TimeoutException e)
                {
                    return NotReachable(e);
                }
                catch (Pop3CommandException e)
                {
                    return ServerError(e);
                }
                catch (Pop3ProtocolException e)
                {
                    return ServerError(e);
                }
                catch (AuthenticationException e)
                {
                    return ServerError(e);
                }
                catch (SslHandshakeException e)
                {
                    return ServerError(e);
                }
            }
        }

        public override Condition CreateDefaultCondition()
        {
            ConditionRelation relation = new ConditionRelation();
            relation.Description = string.Format(CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name);
            // The condition holds only when the mailbox contains at least one message,
            // so the default mail action runs only when mail is present.
            relation.Criterion = new BinaryCriterion(nameof(Pop3SensorData.NumberOfMessagesTotal), BinaryOperator.GreaterThan, 0);
            relation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return relation;
        }

        private CheckResult NotReachable(Exception pException)
        {
            string message = Pop3SensorResources.Exception_IncomingMailServerIsNotReachable.FormatString(RemoteHost, RemotePort, pException.Message);
            _logger.Info(message);
            return new CheckResult(message, pException, SensorStatus.ERROR);
        }

        private CheckResult ServerError(Exception pException)
        {
            string message = Pop3SensorResources.Exception_UnableToCheck0ServerServerReturnsError.FormatString(RemoteHost, pException.Message);
            _logger.Info(Properties.Resources.Pop3SensorErrorOccurred + " " + message);
            return new CheckResult(message, pException, SensorStatus.ERROR);
        }
    }
}
