/*
 * SMTP send settings and a Send call: host, port, local domain, credential, encryption mode, a
 * direct delivery switch, and a RemoteCertificateValidationCallback for checking the server
 * certificate.
 */
using System.Net.Security;

namespace Cysaren.ServerSentinel.Net.Mail
{

    /// <summary>
    /// None is 0, so an unset encryption setting reads as no encryption.
    /// </summary>
    public enum SmtpEncryption
    {
        None,
        SSL,
        TLS
    }

    public interface ISendMailService
    {
        RemoteCertificateValidationCallback CertificateValidationCallback { get; set; }
        Credential Credential { get; set; }
        bool DirectDelivery { get; set; }
        SmtpEncryption Encryption { get; set; }
        string Host { get; set; }
        string LocalDomain { get; set; }
        int Port { get; set; }
        void Send(IMailMessage pMailMessage);
    }
}
