/*
 * Describes a mail message: sender, subject, plain and HTML bodies, and get-only sets of
 * recipients, copy recipients, blind-copy recipients and attachments. Its Importance and
 * Sensitivity properties are typed as PriorityFlag and SensitivityFlag, not as the Importance and
 * Sensitivity enums declared here.
 */
using System.Collections.Generic;
using Jam.Net;

namespace Cysaren.ServerSentinel.Net.Mail
{
    public enum Importance
    {
        Low,
        Normal,
        High
    }

    public enum Sensitivity
    {
        Personal,
        Private,
        CompanyConfidential
    }

    public interface IMailMessage
    {
        /// <summary>
        /// The set types mean that adding the same entry twice keeps a single copy.
        /// </summary>
        ISet<string> Attachments { get; }
        PriorityFlag Importance { get; set; }
        string MessageHtml { get; set; }
        string MessagePlain { get; set; }
        ISet<string> Recipients { get; }
        ISet<string> RecipientsCc { get; }
        ISet<string> RecipientsBcc { get; }
        string Sender { get; set; }
        SensitivityFlag Sensitivity { get; set; }
        string Subject { get; set; }
    }
}
