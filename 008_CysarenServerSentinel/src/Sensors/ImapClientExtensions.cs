/*
 * Fetches the RFC822 size and UID of every message in the folder the client has selected, as
 * ImapMessage objects. ImapSensor calls it only after ExamineFolder, and only when the folder
 * status reports messages, then sums the sizes into MessagesTotalSize. The fetch callback fills a
 * local list, which is returned once Fetch has finished.
 */
using System.Collections.Generic;
using System.Globalization;
using Jam.Diagnostics.Logging;
using LumiSoft.Net.IMAP;
using LumiSoft.Net.IMAP.Client;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Extension methods for the IMAP client
    /// </summary>
    public static class ImapClientExtensions
    {
        private static readonly ILog _logger = LogManager.GetLogger(typeof(ImapClientExtensions));

        /// <summary>
        /// Retrieves the size and UID of all messages in the selected folder
        /// </summary>
        /// <param name="pImapClient">The connected client</param>
        /// <returns>The messages found</returns>
        public static IEnumerable<ImapMessage> GetMessages(this IMAP_Client pImapClient)
        {
            List<ImapMessage> messages = new List<ImapMessage>();
            // The range 1:* runs from the first message to the last, so no message count is needed
            // beforehand.
            IMAP_t_SeqSet sequence = IMAP_t_SeqSet.Parse("1:*");
            IMAP_t_Fetch_i[] items = new IMAP_t_Fetch_i[] { new IMAP_t_Fetch_i_Rfc822Size(), new IMAP_t_Fetch_i_Uid() };

            pImapClient.Fetch(true, sequence, items, (sender, e) =>
            {
                // Untagged replies that are not FETCH data are logged and skipped.
                IMAP_r_u_Fetch fetchResponse = e.Value as IMAP_r_u_Fetch;
                if (fetchResponse != null)
                {
                    messages.Add(new ImapMessage
                    {
                        Size = fetchResponse.Rfc822Size.Size,
                        Uid = fetchResponse.UID.UID.ToString(CultureInfo.CurrentCulture)
                    });
                    return;
                }

                _logger.WarnFormat("IMAP server returned unknown response of type '{0}'.", e.Value.GetType().Name);
            });

            return messages;
        }
    }
}
