using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Net.Mail;
using Jam.Net.Mail;
using LumiSoft.Net;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Search;
using MimeKit;
using MimeKit.Utils;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// The protocol half of the <see cref="MailFlowSensor"/>: sending the test mail over SMTP and looking for it
    /// in the IMAP or POP3 inbox.
    /// </summary>
    public partial class MailFlowSensor
    {
        /// <summary>
        /// Time between two looks into the inbox while waiting for the test mail.
        /// </summary>
        private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(2);

        /// <summary>
        /// Sends the test mail with <paramref name="pSubject"/> from <see cref="SenderEmailAddress"/> to
        /// <see cref="RecipientEmailAddress"/> through <see cref="SmtpHost"/>.
        /// </summary>
        /// <exception cref="SendMailFailedException">The server refused the mail or the login.</exception>
        private void SmtpSend(string pSubject)
        {
            MimeMessage message = new MimeMessage();
            message.From.Add(MailboxAddress.Parse(SenderEmailAddress));
            message.To.Add(MailboxAddress.Parse(RecipientEmailAddress));
            message.Subject = pSubject;
            message.Body = new TextPart("plain") { Text = pSubject };

            using (MailKitLogger logger = new MailKitLogger(Log))
            using (SmtpClient client = new SmtpClient(logger))
            {
                try
                {
                    client.ServerCertificateValidationCallback = ValidateRemoteCertificate;
                    client.Connect(SmtpHost, SmtpPort, SmtpSslMode.ToSecureSocketOptions());

                    // Without a credential the mail is handed over unauthenticated, as to a relay that trusts
                    // this host.
                    ServerSentinel.Net.Credential credential = SmtpNetworkCredentials;
                    if (credential != null)
                    {
                        client.Authenticate(credential.Username, credential.PasswordPlain);
                    }

                    client.Send(message);
                    client.Disconnect(true);
                }
                catch (SmtpCommandException e)
                {
                    throw new SendMailFailedException(e.Message);
                }
                catch (SmtpProtocolException e)
                {
                    throw new SendMailFailedException(e.Message);
                }
                catch (NotSupportedException e)
                {
                    // STARTTLS asked of a server that does not offer it.
                    throw new SendMailFailedException(e.Message);
                }
            }
        }

        /// <summary>
        /// Waits up to <see cref="IncomingMailServerTimeout"/> seconds for the mail with <paramref name="pSubject"/>
        /// in the POP3 inbox, looking only at messages dated <paramref name="pSentAt"/> or later, and deletes it
        /// when found.
        /// </summary>
        private CheckResult Pop3Check(string pSubject, DateTime pSentAt)
        {
            MailFlowSensorData data = (MailFlowSensorData)SensorData;
            DateTime deadline = DateTime.UtcNow.AddSeconds(Math.Max(0, IncomingMailServerTimeout));

            // A POP3 mailbox takes one session at a time, so sensors on the same mailbox wait for each other.
            lock (ExecutionLocks.GetOrAdd(MailboxKey(), x => new object()))
            {
                while (true)
                {
                    using (MailKitLogger logger = new MailKitLogger(Log))
                    using (Pop3Client client = new Pop3Client(logger))
                    {
                        ConnectIncoming(client);
                        try
                        {
                            // The newest messages are at the end of the maildrop.
                            for (int i = client.Count - 1; i >= 0; i--)
                            {
                                HeaderList headers = client.GetMessageHeaders(i);
                                string subject = headers[HeaderId.Subject];
                                DateTimeOffset date;
                                if (DateUtils.TryParse(headers[HeaderId.Date] ?? string.Empty, out date) && date.LocalDateTime < pSentAt)
                                {
                                    continue;
                                }

                                if (string.Equals(subject, pSubject, StringComparison.Ordinal))
                                {
                                    client.DeleteMessage(i);
                                    client.Disconnect(true);
                                    data.EmailArrived = true;
                                    return new CheckResult(SensorStatus.OK);
                                }
                            }

                            client.Disconnect(true);
                        }
                        catch (Pop3CommandException e)
                        {
                            return new CheckResult(e.Message, e, SensorStatus.ERROR);
                        }
                    }

                    if (DateTime.UtcNow >= deadline)
                    {
                        return NotArrived();
                    }

                    Thread.Sleep(PollInterval);
                }
            }
        }

        /// <summary>
        /// Waits up to <see cref="IncomingMailServerTimeout"/> seconds for the mail with <paramref name="pSubject"/>
        /// in the IMAP inbox and deletes it when found.
        /// </summary>
        private CheckResult ImapCheck(string pSubject)
        {
            MailFlowSensorData data = (MailFlowSensorData)SensorData;
            DateTime deadline = DateTime.UtcNow.AddSeconds(Math.Max(0, IncomingMailServerTimeout));

            lock (ExecutionLocks.GetOrAdd(MailboxKey(), x => new object()))
            {
                using (MailKitLogger logger = new MailKitLogger(Log))
                using (ImapClient client = new ImapClient(logger))
                {
                    ConnectIncoming(client);
                    try
                    {
                        IMailFolder inbox = client.Inbox;
                        inbox.Open(FolderAccess.ReadWrite);

                        while (true)
                        {
                            // SEARCH matches substrings; the exact subject is compared on the matches.
                            IList<UniqueId> candidates = inbox.Search(SearchQuery.SubjectContains(pSubject));
                            List<UniqueId> found = candidates.Count == 0
                                                       ? new List<UniqueId>()
                                                       : inbox.Fetch(candidates, MessageSummaryItems.Envelope | MessageSummaryItems.UniqueId)
                                                              .Where(x => x.Envelope != null && string.Equals(x.Envelope.Subject, pSubject, StringComparison.Ordinal))
                                                              .Select(x => x.UniqueId)
                                                              .ToList();
                            if (found.Count > 0)
                            {
                                inbox.AddFlags(found, MessageFlags.Deleted, true);
                                inbox.Expunge(found);
                                client.Disconnect(true);
                                data.EmailArrived = true;
                                return new CheckResult(SensorStatus.OK);
                            }

                            if (DateTime.UtcNow >= deadline)
                            {
                                client.Disconnect(true);
                                return NotArrived();
                            }

                            Thread.Sleep(PollInterval);
                            // NOOP lets the server report the mail that arrived meanwhile.
                            client.NoOp();
                        }
                    }
                    catch (ImapCommandException e)
                    {
                        return new CheckResult(e.Message, e, SensorStatus.ERROR);
                    }
                }
            }
        }

        /// <summary>
        /// Connects <paramref name="pClient"/> to the incoming mail server and logs in with <see cref="NetworkAuthenticateSensor.Credential"/>.
        /// </summary>
        private void ConnectIncoming(MailService pClient)
        {
            pClient.Timeout = Math.Max(1, IncomingMailServerTimeout) * 1000;
            pClient.ServerCertificateValidationCallback = ValidateRemoteCertificate;
            try
            {
                pClient.Connect(RemoteHost, RemotePort, IncomingMailServerSslMode.ToSecureSocketOptions());
            }
            catch (NotSupportedException e)
            {
                // STARTTLS (STLS) asked of a server that does not offer it.
                if (IncomingMailServerProtocol == InboxProtocol.POP3)
                {
                    throw new ArgumentException(MailFlowSensorResources.Error_Pop3SensorNoSupportOfTLS.FormatString(RemoteHost), e);
                }

                throw new ArgumentException(e.Message, e);
            }

            if (Credential != null)
            {
                pClient.Authenticate(Credential.Username, Credential.PasswordPlain);
            }
        }

        /// <summary>
        /// The lock key of the inbox: server, port and user.
        /// </summary>
        private string MailboxKey()
        {
            return "{0}:{1}:{2}".FormatStringInv(RemoteHost, RemotePort, Credential != null ? Credential.Username : string.Empty);
        }

        private CheckResult NotArrived()
        {
            ((MailFlowSensorData)SensorData).EmailArrived = false;
            string message = MailFlowSensorResources.Error_EMailHasNotArrived.FormatString(RecipientEmailAddress, IncomingMailServerTimeout);
            Log.Info(message);
            return new CheckResult(message, SensorStatus.ERROR);
        }
    }
}
