/*
 * Mutable mail message with sender, subject, plain and HTML bodies, importance, sensitivity and
 * attachment file names. The To, CC, BCC and attachment collections are read-only properties over
 * hash sets created with the object. Callers add entries to these sets rather than replacing them,
 * and an identical string is stored only once. Importance starts as Normal.
 */
using System.Collections.Generic;
using System.Net.Security;
using Jam.Net;
using Jam.Net.Mail;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel.Net.Mail
{
    public class MailMessage : IMailMessage
    {
        readonly ISet<string> _attachments = new HashSet<string>();
        public ISet<string> Attachments => _attachments;

        private PriorityFlag _importance = PriorityFlag.Normal;
        public PriorityFlag Importance
        {
            get => _importance;
            set => _importance = value;
        }

        public string MessageHtml { get; set; }

        public string MessagePlain { get; set; }

        readonly ISet<string> _mailTo = new HashSet<string>();
        public ISet<string> Recipients => _mailTo;

        readonly ISet<string> _recipientsCc = new HashSet<string>();
        public ISet<string> RecipientsCc => _recipientsCc;

        readonly ISet<string> _recipientsBcc = new HashSet<string>();
        public ISet<string> RecipientsBcc => _recipientsBcc;

        public string Sender { get; set; }

        public SensitivityFlag Sensitivity { get; set; }

        public string Subject { get; set; }
    }
}
