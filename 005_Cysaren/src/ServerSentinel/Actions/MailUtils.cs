/*
 * Provides one static helper that builds a MailMessage from a full set of mail settings and hands
 * it to a SendMailService for delivery. The message carries sender, subject, plain and HTML
 * bodies, priority, sensitivity, three recipient lists and the attachments. The service gets
 * server, port, encryption mode, certificate callback, direct-delivery flag and local domain name.
 * Credentials are attached only when both user name and password are given.
 */
using System.Collections.Generic;
using System.Net.Security;

using Cysaren.ExtensionMethods;
using Jam.Utils;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Net.Mail;

namespace Cysaren.ServerSentinel.Actions
{
    public static class MailUtils
    {
        public static void SendMail( string pMailFrom,
            IEnumerable<string> pRecipientsCollection, IEnumerable<string> pRecipientsCCCollection,
            IEnumerable<string> pRecipientsBCCCollection, string pSubject, string pBody, string pBodyHtml,
            StringCollectionEx pAttachmentsList, string pSMTPServer, int pSMTPPort, string pSMTPUsername,
            string pSMTPPassword, bool pUseSSL, bool pUseTLS,
            RemoteCertificateValidationCallback pCertificateValidationCallback,
            Jam.Net.PriorityFlag pPriority, Jam.Net.SensitivityFlag pSensitivity,
            bool pDirectSMTP, string pHostName )
        {
            var lMessage = new MailMessage
                           {
                               Sender = pMailFrom,
                               Importance = pPriority,
                               MessageHtml = pBodyHtml,
                               MessagePlain = pBody,
                               Sensitivity = pSensitivity,
                               Subject = pSubject
                           };
            lMessage.Recipients.AddRange( pRecipientsCollection );
            lMessage.RecipientsCc.AddRange( pRecipientsCCCollection );
            lMessage.RecipientsBcc.AddRange( pRecipientsBCCCollection );
            lMessage.Attachments.AddRange( pAttachmentsList.ToArray() );

            // TLS takes precedence over SSL. pUseTLS true gives TLS whatever pUseSSL is, pUseSSL
            // alone gives SSL, and neither gives SmtpEncryption.None.
            var lSendMailService = new SendMailService
                                   {
                                       CertificateValidationCallback = pCertificateValidationCallback,
                                       DirectDelivery = pDirectSMTP,
                                       LocalDomain = pHostName,
                                       Host = pSMTPServer,
                                       Port = pSMTPPort,
                                       Encryption = pUseTLS ? SmtpEncryption.TLS : pUseSSL ? SmtpEncryption.SSL : SmtpEncryption.None
                                   };
            // If either value is null or empty, no Credential is set and the service is left
            // without one.
            if ( string.IsNullOrEmpty( pSMTPUsername ) == false &&
                 string.IsNullOrEmpty( pSMTPPassword ) == false )
                lSendMailService.Credential = new Net.Credential
                                              {
                                                  Username = pSMTPUsername,
                                                  PasswordPlain = pSMTPPassword
                                              };
            
            lSendMailService.Send( lMessage );
        }
    }
}
