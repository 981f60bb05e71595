using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Converter;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;
using Jam.TemplateEngine;
using LumiSoft.Net;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;
using LumiSoft.Net.MIME;
using MailKit.Security;
using NHibernate.Mapping.Attributes;
using Environment = System.Environment;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Checks an IMAP inbox folder for new messages
    /// </summary>
    [JoinedSubclass(0, ExtendsType = typeof(NetworkAuthenticateSensor))]
    [Key(1, Column = "NetworkAuthenticateSensor_Id")]
    [SentinelObject(HelpUrl = "Sensors_ImapSensor.html")]
    [TypeCategory(SensorCategory.Mail)]
    [DataContract]
    public class ImapSensor : NetworkAuthenticateSensor, IProvideInitialSetup
    {
        #region Private static fields
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ImapSensor));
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

        /// <summary>
        /// The encryption to apply
        /// </summary>
        [DefaultValue(SslMode.None)]
        [DataMember]
        public virtual SslMode Encryption
        {
            get
            {
                // SSL is tested before TLS, so if both flags are set the mode reads as SSL and TLS
                // is ignored.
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
                // Returning early when the mode is unchanged avoids rewriting both flags, so an
                // assignment of the current value leaves UseSSL and UseTLS exactly as they were.
                if (Encryption == value)
                {
                    return;
                }

                // Both flags are written from the one value, so at most one of them is true
                // afterwards; SslMode.None clears both.
                UseSSL = value == SslMode.SSL;
                UseTLS = value == SslMode.TLS;
            }
        }

        /// <summary>
        /// The folder name to observe
        /// </summary>
        [Description("The folder that the sensor observes. If this value is not set, only some statistical information is retrieved.")]
        [DefaultValue(null)]
        [Property(0, Length = 255)]
        [TemplateEngineSource(typeof(ImapSensor), nameof(ImapFolder), "Sensor")]
        [ImportantProperty]
        [DataMember]
        public virtual string ImapFolder
        {
            get
            {
                return _imapFolder;
            }

            set
            {
                // The value is cut to 255 characters to match the mapped column length.
                _imapFolder = value.Truncate(255);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Sets the initial values
        /// </summary>
        public virtual void SetupInitialValues()
        {
            // These defaults point the sensor at the inbox on the local host over implicit SSL on
            // the well-known IMAP-over-SSL port.
            ImapFolder = "INBOX";
            RemoteHost = "localhost";
            // Encryption is set before the port so the port matches the SSL mode just chosen.
            Encryption = SslMode.SSL;
            RemotePort = WellKnownPorts.IMAP4_SSL;
        }

        /// <summary>
        /// Attaches the default condition to the sensor
        /// </summary>
        /// <returns>A condition describing how the sensor works</returns>
        public override Condition CreateDefaultCondition()
        {
            ConditionRelation relation = new ConditionRelation();
            relation.Description = ImapSensorResources.xc.FormatString(Name, GetType().Name);
            // The default alert fires when more than five messages are unseen; exactly five does
            // not trigger it.
            relation.Criterion = new BinaryCriterion(nameof(ImapSensorData.MessagesCountUnseen), BinaryOperator.GreaterThan, 5);
            relation.AssociatedActions.Add(DefaultConfiguration.DefaultMailAction);
            return relation;
        }

        public override SensorData CreateSensorData()
        {
            return new ImapSensorData();
        }

        /// <summary>
        /// Connects (plain, SSL or STARTTLS), logs in when a credential is set, and records the status of the
        /// observed folder (messages, unseen, total size), the subscribed folders and the folder's quota root.
        /// Without a folder only the subscribed folders are recorded. A server without quota support (RFC 2087)
        /// leaves the quota values unreported (-1).
        /// </summary>
        public override CheckResult Check()
        {
            ImapSensorData localData = (ImapSensorData)SensorData;

            try
            {
                using (IMAP_Client client = new IMAP_Client())
                {
                    client.Connect(RemoteHost, RemotePort, UseSSL);

                    // STARTTLS comes before the login, so the credentials are not sent in plain text.
                    if (UseTLS)
                    {
                        client.StartTls();
                    }

                    if (Credential != null)
                    {
                        client.Login(Credential.Username, Credential.PasswordPlain);
                    }

                    if (string.IsNullOrEmpty(ImapFolder))
                    {
                        _logger.Debug(ImapSensorResources.Error_NoImapFolderHasBeenConfigured);
                        localData.SubscribedFolders = string.Join(string.Empty, client.GetSubscribedFolders(null).Select(x => x.FolderName + Environment.NewLine));
                        return new CheckResult(SensorStatus.OK);
                    }

                    PopulateFolderInformation(client);

                    try
                    {
                        PopulateQuotaRootInformation(client);
                    }
                    catch (IMAP_ClientException)
                    {
                        // Logged by PopulateQuotaRootInformation; the quota values stay unreported.
                    }
                }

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
            catch (IMAP_ClientException e)
            {
                return ServerError(e);
            }
            catch (SslHandshakeException e)
            {
                return ServerError(e);
            }
        }

        #endregion

        #region Private methods
        private void PopulateFolderInformation(IMAP_Client client)
        {
            // SensorData is expected to be an ImapSensorData, which CreateSensorData returns; any
            // other type leaves localData null and the next assignment throws.
            ImapSensorData localData = SensorData as ImapSensorData;

            // This is located here because we want to enter the information before closing the connection
            // Retrieve information about the folder that we observe
            IMAP_r_u_Status r = client.FolderStatus(ImapFolder)[0];
            // Only the first status response is read, on the assumption that the server answers
            // one STATUS line for the single folder asked for.
            localData.FolderMessages = r.MessagesCount;
            localData.MessagesCountUnseen = r.UnseenCount;

            // The folder is only opened and fetched when it holds messages, since fetching "1:*"
            // on an empty folder has nothing to sum; MessagesTotalSize then keeps its previous
            // value.
            if (localData.FolderMessages > 0)
            {
                client.ExamineFolder(ImapFolder);
                // Sizes are summed as decimal and cast to long, so the total is in bytes; for
                // example messages of 1200 and 800 bytes give 2000.
                localData.MessagesTotalSize = (long)client.GetMessages().Sum(x => x.Size);
            }

            // This is located here because we want to enter the information before closing the session.
            localData.SubscribedFolders = string.Empty;
            IMAP_r_u_LSub[] subscribedFolders = client.GetSubscribedFolders(null);

            // Example response
            // {FolderName: INBOX/Drafts, FolderFlags: None, PathSeparator: /}
            // {FolderName: INBOX/Sent Items, FolderFlags: None, PathSeparator: /}
            // {FolderName: INBOX/Spam, FolderFlags: MarkedWithNoInferiors, PathSeparator: /}
            // {FolderName: INBOX/Trash, FolderFlags: None, PathSeparator: /}
            for (int i = 0; i < subscribedFolders.Length; i++)
            {
                IMAP_r_u_LSub f = subscribedFolders[i];
                // Each folder name ends with a new line, so the text always has a trailing line
                // break when any folder is subscribed.
                localData.SubscribedFolders += f.FolderName + Environment.NewLine;
            }
        }

        private void PopulateQuotaRootInformation(IMAP_Client client)
        {
            ImapSensorData localData = SensorData as ImapSensorData;

            try
            {
                IMAP_r[] response = client.GetFolderQuotaRoots(ImapFolder);
                // Any reply that is not exactly two responses is ignored and leaves the quota
                // fields unchanged.
                if (response != null && response.Length == 2)
                {
                    // The quota root reponse consists of two messages: QUOTAROOT followed by QUOTA
                    IMAP_r_u_QuotaRoot root = response[0] as IMAP_r_u_QuotaRoot;
                    if (response[1] is IMAP_r_u_Quota quota)
                    {
                        // The quota response may include two responses: STORAGE (octets) followed by MESSAGE (messages).

                        // Try and pick up storage
                        if (quota.Entries.Length > 0)
                        {
                            // The first entry is taken as storage in octets, by the order
                            // described above.
                            IMAP_Quota_Entry entryStorage = quota.Entries[0];
                            localData.FolderStorage = entryStorage.CurrentUsage;
                            localData.FolderMaxStorage = entryStorage.MaxUsage;
                        }

                        // If there is a second entry treat it as messages quota
                        if (quota.Entries.Length == 2)
                        {
                            // A second entry is read only for its limit; the current message count
                            // comes from the folder status instead.
                            IMAP_Quota_Entry entryMessages = quota.Entries[1];
                            localData.FolderMaxMessages = entryMessages.MaxUsage;
                        }

                        // root is used without a null check, so a first response that is not a
                        // quota root reply throws here.
                        localData.FolderQuotaRootName = root.QuotaRoots.Shrink(Environment.NewLine);
                    }
                }
            }
            catch (IMAP_ClientException e)
            {
                // The error is logged and rethrown, so the caller still sees the failure.
                _logger.InfoFormat("Error retrieving quota information; {0}", e.Message);
                throw;
            }
        }
        private CheckResult NotReachable(Exception pException)
        {
            string message = ImapSensorResources.Exception_ServerIsNotReachable.FormatString(RemoteHost, RemotePort, pException.Message);
            _logger.Info(message);
            return new CheckResult(message, pException, SensorStatus.ERROR);
        }

        private CheckResult ServerError(Exception pException)
        {
            string message = ImapSensorResources.Exception_UnableToCheck0ServerServerReturnsError.FormatString(RemoteHost, pException.Message);
            _logger.Info(message);
            return new CheckResult(message, pException, SensorStatus.ERROR);
        }

        private const string SensorImapFolder = nameof(ImapFolder);
        private string _imapFolder;
        #endregion

        /// <summary>
        /// Returns a collection of strings, where every entry represents a folder on the server, submitted for subscription.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<string> GetAllFolders()
        {
            List<string> folders = new List<string>();
            using (LumiSoft.Net.IMAP.Client.IMAP_Client client = new LumiSoft.Net.IMAP.Client.IMAP_Client())
            {
                // With UseSSL the connection is encrypted from the start; otherwise it opens in
                // plain text.
                client.Connect(RemoteHost, RemotePort, UseSSL);

                // STARTTLS must run before Login so the credentials are not sent in plain text.
                if (UseTLS)
                {
                    client.StartTls();
                }

                // Without a credential no login is sent, and the folder listing depends on what
                // the server allows unauthenticated.
                if (Credential != null)
                {
                    client.Login(Credential.Username, Credential.PasswordPlain);
                }

                // Example resonse
                // {FolderName: INBOX, FolderFlags: HasNoChildren, PathSeparator: /}
                // {FolderName: INBOX/Drafts, FolderFlags: HasNoChildren, PathSeparator: /}
                // {FolderName: INBOX/Sent Items, FolderFlags: HasNoChildren, PathSeparator: /}
                // {FolderName: INBOX/Spam, FolderFlags: MarkedWithNoInferiors, PathSeparator: / }
                // {FolderName: INBOX/Trash, FolderFlags: HasNoChildren, PathSeparator: / }
                IMAP_r_u_List[] response = client.GetFolders(null);
                // Only the names are kept; flags and path separators are dropped.
                folders.AddRange(response.Select(x => x.FolderName));
            }

            return folders;
        }
    }
}
