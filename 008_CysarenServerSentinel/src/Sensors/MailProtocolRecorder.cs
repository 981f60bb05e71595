using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MailKit;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Protocol logger for the MailKit clients of the mail sensors: hands every byte on to the protocol log and
    /// keeps the server's reply lines, grouped by the client command they answer, so that a sensor can read the
    /// greeting and the replies to EHLO or CAPA, which the clients do not expose.
    /// </summary>
    internal sealed class MailProtocolRecorder : IProtocolLogger
    {
        #region Private fields
        private readonly IProtocolLogger _inner;
        private readonly StringBuilder _clientLine = new StringBuilder();
        private readonly StringBuilder _serverLine = new StringBuilder();
        private readonly List<KeyValuePair<string, List<string>>> _replies = new List<KeyValuePair<string, List<string>>>();
        #endregion

        /// <summary>
        /// Initializes a new instance that logs through <paramref name="pInner"/> (may be null).
        /// </summary>
        public MailProtocolRecorder(IProtocolLogger pInner)
        {
            _inner = pInner;
        }

        #region IProtocolLogger
        /// <summary>
        /// Passed on to the inner logger, which uses it to hide secrets.
        /// </summary>
        public IAuthenticationSecretDetector AuthenticationSecretDetector
        {
            get { return _inner != null ? _inner.AuthenticationSecretDetector : null; }
            set
            {
                if (_inner != null)
                {
                    _inner.AuthenticationSecretDetector = value;
                }
            }
        }

        /// <summary>
        /// A new connection: what the server sends first is its greeting.
        /// </summary>
        public void LogConnect(Uri pUri)
        {
            if (_inner != null)
            {
                _inner.LogConnect(pUri);
            }

            _replies.Add(new KeyValuePair<string, List<string>>(string.Empty, new List<string>()));
        }

        /// <summary>
        /// Each client line starts a new reply group named by its first word, e.g. EHLO or CAPA. Only that word
        /// is kept, so no secret of an authentication exchange is stored here.
        /// </summary>
        public void LogClient(byte[] pBuffer, int pOffset, int pCount)
        {
            if (_inner != null)
            {
                _inner.LogClient(pBuffer, pOffset, pCount);
            }

            foreach (string line in SplitLines(_clientLine, pBuffer, pOffset, pCount))
            {
                string command = line.Split(new[] { ' ' }, 2)[0].ToUpperInvariant();
                _replies.Add(new KeyValuePair<string, List<string>>(command, new List<string>()));
            }
        }

        /// <summary>
        /// Server lines go to the group of the last client command.
        /// </summary>
        public void LogServer(byte[] pBuffer, int pOffset, int pCount)
        {
            if (_inner != null)
            {
                _inner.LogServer(pBuffer, pOffset, pCount);
            }

            foreach (string line in SplitLines(_serverLine, pBuffer, pOffset, pCount))
            {
                if (_replies.Count == 0)
                {
                    _replies.Add(new KeyValuePair<string, List<string>>(string.Empty, new List<string>()));
                }

                _replies[_replies.Count - 1].Value.Add(line);
            }
        }

        public void Dispose()
        {
            if (_inner != null)
            {
                _inner.Dispose();
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// The server's greeting lines, as sent (e.g. "220 mail.example.com ESMTP").
        /// </summary>
        public IList<string> Greeting
        {
            get { return _replies.Count > 0 && _replies[0].Key.Length == 0 ? _replies[0].Value : new List<string>(); }
        }

        /// <summary>
        /// The lines of the last reply to <paramref name="pCommand"/> (e.g. "EHLO"), or null when it was not sent.
        /// </summary>
        public IList<string> GetLastReply(string pCommand)
        {
            for (int i = _replies.Count - 1; i >= 0; i--)
            {
                if (string.Equals(_replies[i].Key, pCommand, StringComparison.OrdinalIgnoreCase))
                {
                    return _replies[i].Value;
                }
            }

            return null;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Appends the bytes to <paramref name="pPending"/> and returns the lines completed by them; a partial
        /// line stays pending for the next call.
        /// </summary>
        private static IEnumerable<string> SplitLines(StringBuilder pPending, byte[] pBuffer, int pOffset, int pCount)
        {
            List<string> lines = new List<string>();
            pPending.Append(Encoding.UTF8.GetString(pBuffer, pOffset, pCount));
            string text = pPending.ToString();
            int start = 0;
            int end;
            while ((end = text.IndexOf('\n', start)) >= 0)
            {
                lines.Add(text.Substring(start, end - start).TrimEnd('\r'));
                start = end + 1;
            }

            pPending.Clear();
            pPending.Append(text.Substring(start));
            return lines;
        }
        #endregion
    }
}
