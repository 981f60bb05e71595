using LumiSoft.Net;
using MailKit.Security;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Turns the encryption setting of the mail sensors into MailKit's connect option.
    /// </summary>
    internal static class SslModeExtensions
    {
        /// <summary>
        /// SSL: TLS from the first byte; TLS: a plain connection upgraded with STARTTLS (STLS for POP3), which
        /// fails when the server does not offer it; None: a plain connection.
        /// </summary>
        public static SecureSocketOptions ToSecureSocketOptions(this SslMode pMode)
        {
            switch (pMode)
            {
                case SslMode.SSL:
                    return SecureSocketOptions.SslOnConnect;
                case SslMode.TLS:
                    return SecureSocketOptions.StartTls;
                default:
                    return SecureSocketOptions.None;
            }
        }

        /// <summary>
        /// The text of reply lines without their status code, e.g. "220-mail.example.com ESMTP" and
        /// "+OK POP3 ready" give "mail.example.com ESMTP" and "POP3 ready".
        /// </summary>
        public static string ReplyText(string pLine)
        {
            if (string.IsNullOrEmpty(pLine))
            {
                return string.Empty;
            }

            if (pLine.StartsWith("+OK", System.StringComparison.Ordinal) || pLine.StartsWith("-ERR", System.StringComparison.Ordinal))
            {
                int space = pLine.IndexOf(' ');
                return space < 0 ? string.Empty : pLine.Substring(space + 1);
            }

            // SMTP: three digits and a space or hyphen.
            if (pLine.Length >= 4 && char.IsDigit(pLine[0]) && char.IsDigit(pLine[1]) && char.IsDigit(pLine[2]) && (pLine[3] == ' ' || pLine[3] == '-'))
            {
                return pLine.Substring(4);
            }

            return pLine;
        }
    }
}
