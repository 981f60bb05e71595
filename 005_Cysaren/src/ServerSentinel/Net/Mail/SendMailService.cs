/*
 * Turns an IMailMessage into a MimeKit message and sends it with MailKit. Send builds the MIME
 * message and then chooses a route. With DirectDelivery set, it looks up MX records for each To
 * domain and connects to those hosts itself. Otherwise it relays through the configured Host,
 * Port, Encryption and Credential. Both routes end in RelayServerSend, which connects, optionally
 * authenticates, sends, and always disconnects if a connection is still open. Template settings
 * decide which extra headers are added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Security;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.Net;
using Jam.Net.Mail;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Configuration;
using Jam.Utils;
using LumiSoft.Net.DNS;
using LumiSoft.Net.DNS.Client;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;

namespace Cysaren.ServerSentinel.Net.Mail
{
    [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
    public class SendMailService : ISendMailService
    {
        private static readonly ILog Log = LogManager.GetLogger<SendMailService>();

        public RemoteCertificateValidationCallback CertificateValidationCallback { get; set; }
        public Credential Credential { get; set; }
        public bool DirectDelivery { get; set; }
        public SmtpEncryption Encryption { get; set; }
        public string Host { get; set; }
        public string LocalDomain { get; set; }
        public int Port { get; set; }

        /// <summary>
        /// Sender must be non-null because it is trimmed directly. Each recipient string is trimmed
        /// and then split into a display name and an address.
        /// </summary>
        private static MimeMessage GetMimeMessage(IMailMessage pMailMessage)
        {
            var importance = pMailMessage.Importance;
            var sender = pMailMessage.Sender.Trim();
            var mail = new MimeMessage();
            mail.From.Add(new MailboxAddress(GetSender(sender), GetMailAddress(sender)));
            foreach (var recipient in pMailMessage.Recipients.Select(i => i.Trim()))
                mail.To.Add(new MailboxAddress(GetSender(recipient), GetMailAddress(recipient)));
            foreach (var recipient in pMailMessage.RecipientsCc.Select(i => i.Trim()))
                mail.Cc.Add(new MailboxAddress(GetSender(recipient), GetMailAddress(recipient)));

            foreach (var recipient in pMailMessage.RecipientsBcc.Select(i => i.Trim()))
                mail.Bcc.Add(new MailboxAddress(GetSender(recipient), GetMailAddress(recipient)));
            mail.Subject = pMailMessage.Subject;
            // Folds the five-level priority into MIME's three levels. A value outside these cases
            // leaves MimeKit's default importance in place.
            switch (importance)
            {
                case PriorityFlag.Highest:
                case PriorityFlag.High:
                    mail.Importance = MessageImportance.High;
                    break;
                case PriorityFlag.Normal:
                    mail.Importance = MessageImportance.Normal;
                    break;
                case PriorityFlag.Low:
                case PriorityFlag.Lowest:
                    mail.Importance = MessageImportance.Low;
                    break;
            }
            // The header value is the enum member's name, with each underscore replaced by a
            // hyphen.
            mail.Headers.Add(HeaderId.Sensitivity, pMailMessage.Sensitivity.ToString().Replace('_','-'));

            // These headers carry an empty value. TrimEnd removes a trailing colon from the
            // constants, because a header name must not include it.
            if (Settings.Template.NoBackupHeader)
                mail.Headers.Add(Constants.EmailHeaderBackup.TrimEnd(':'), string.Empty);
            if (Settings.Template.NoProcessHeader)
                mail.Headers.Add(Constants.EmailHeaderProcess.TrimEnd(':'), string.Empty);
            if (Settings.Template.GeneratorHeader)
                mail.Headers.Add(@"X-Generator", @"Server Sentinel");

            var body = new BodyBuilder { TextBody = pMailMessage.MessagePlain, HtmlBody = pMailMessage.MessageHtml };
            foreach (var attachment in pMailMessage.Attachments)
            {
                // A missing attachment file does not abort the send. A warning naming the file is
                // added to whichever bodies are non-empty instead.
                try
                {
                    body.Attachments.Add(attachment);
                }
                catch (FileNotFoundException e)
                {
                    var warning = ActionResources.String_Warning_AttachmentNotFound.FormatString(e.FileName);

                    if (!string.IsNullOrEmpty(body.TextBody))
                        body.TextBody += warning;

                    if (!string.IsNullOrEmpty(body.HtmlBody))
                    {
                        // The warning goes just after the closing '>' of the body tag. For
                        // "<html><body class='x'>Hi", "<body" is found at 6 and its '>' at 21, so
                        // the text is inserted at 22. With no body tag, or no '>' after it, idx
                        // becomes 0 and the warning goes at the very start.
                        var idx = body.HtmlBody.IndexOf(@"<body", StringComparison.OrdinalIgnoreCase);
                        idx = idx < 0 ? 0 : body.HtmlBody.IndexOf('>', idx) + 1;
                        body.HtmlBody = body.HtmlBody.Insert(idx, warning.TxtToHTML());
                    }
                }
            }

            mail.Body = body.ToMessageBody();

            return mail;
        }

        public static string GetSender(string pMailFrom)
        {
            if (string.IsNullOrEmpty(pMailFrom))
                return string.Empty;
            var split = pMailFrom.Split('<', '>');
            if (split.Length > 1)
                return split[0].Trim();
            return string.Empty;
        }

        /// <summary>
        /// Returns the part inside the angle brackets. A string without brackets is returned
        /// unchanged as the address.
        /// </summary>
        public static string GetMailAddress(string pMailFrom)
        {
            if (string.IsNullOrEmpty(pMailFrom))
                return string.Empty;
            var split = pMailFrom.Split('<', '>');
            if (split.Length > 1)
                return split[1].Trim();
            return pMailFrom;
        }

        /// <summary>
        /// In direct mode Host, Port, Encryption and Credential are ignored. LocalDomain is used
        /// only in direct mode.
        /// </summary>
        public void Send(IMailMessage pMailMessage)
        {
            var mail = GetMimeMessage(pMailMessage);

            if (DirectDelivery)
            {
                DirectDeliverySend(mail, CertificateValidationCallback, LocalDomain);
            }
            else
            {
                RelayServerSend(mail, Host, Port, Encryption, Credential, CertificateValidationCallback);
            }
        }

        /// <summary>
        /// Looks up MX records for the domain of each To mailbox. Every To address must contain
        /// '@', otherwise indexing the split result throws.
        /// </summary>
        private static void DirectDeliverySend(MimeMessage pMail, RemoteCertificateValidationCallback pCertificateValidationCallback,
                                               string pLocalDomain)
        {
            foreach (var mailbox in pMail.To.Mailboxes)
            {
                IList<DNS_rr_MX> mxRecords;
                using (var client = new Dns_Client())
                    mxRecords = client.QueryMXRecords(mailbox.Address.Split('@')[1]);

                // A domain with no MX records stops the whole send with SendMailFailedException.
                if (mxRecords == null || mxRecords.Count == 0)
                    throw new SendMailFailedException(Properties.Resources.SendMailService_DnsMxLookupFailedEmail.FormatString(mailbox.Address));

                // MX hosts are tried in the order returned, on port 25, with no encryption and no
                // credentials. The first success moves on to the next mailbox. Failures are
                // swallowed until the record equal to the last one fails, and that exception is
                // rethrown.
                foreach (var mxRecord in mxRecords)
                {
                    try
                    {
                        RelayServerSend(pMail, mxRecord.Host, 25, SmtpEncryption.None, null, 
                                        pCertificateValidationCallback, pLocalDomain);
                        break;
                    }
                    catch
                    {
                        if (mxRecord.Equals(mxRecords[mxRecords.Count - 1]))
                            throw;
                    }
                }
            }
        }

        private static void RelayServerSend(MimeMessage pMail, string pHost, int pPort, SmtpEncryption pEncryption,
                                            Credential pCredential,
                                            RemoteCertificateValidationCallback pCertificateValidationCallback,
                                            string pLocalDomain = null)
        {
            // The logger wraps this class's log for MailKit protocol output. It is disposed after
            // the client.
            using (var logger = new MailKitLogger(Log))
            {
                using (var client = new SmtpClient(logger))
                {
                    try
                    {
                        client.LocalDomain = pLocalDomain;
                        client.ServerCertificateValidationCallback = pCertificateValidationCallback;

                        // TLS means a plain connection upgraded with STARTTLS. SSL uses an
                        // encrypted connection from the start. Any other value connects
                        // unencrypted.
                        if (pEncryption == SmtpEncryption.TLS)
                        {
                            client.Connect(pHost, pPort, SecureSocketOptions.StartTls);
                        }
                        else if (pEncryption == SmtpEncryption.SSL)
                        {
                            client.Connect(pHost, pPort, true);
                        }
                        else
                        {
                            client.Connect(pHost, pPort, SecureSocketOptions.None);
                        }

                        // Authentication happens only when a credential is supplied. NTLM is
                        // forced only when the server offers both XOAUTH2 and NTLM and the
                        // username contains '@'. Otherwise MailKit chooses among the mechanisms
                        // the server advertises.
                        if (pCredential != null)
                        {
                            if (client.AuthenticationMechanisms.Contains(@"XOAUTH2") && client.AuthenticationMechanisms.Contains(@"NTLM") && pCredential.Username.Contains('@'))
                            {
                                var ntlm = new MailKit.Security.SaslMechanismNtlm(pCredential.Username, pCredential.PasswordPlain);
                                client.Authenticate(ntlm);
                            }
                            else
                            {
                                client.Authenticate(pCredential.Username, pCredential.PasswordPlain);
                            }
                        }

                        client.Send(pMail);
                    }
                    finally
                    {
                        // Runs on success and on failure alike, sending QUIT on any open
                        // connection before the client is disposed.
                        if (client.IsConnected)
                            client.Disconnect(true);
                    }
                }
            }
        }
    }
}
