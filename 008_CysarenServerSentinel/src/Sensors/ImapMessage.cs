namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Size and UID of a message in an IMAP folder
    /// </summary>
    public class ImapMessage
    {
        /// <summary>
        /// The size of the message, in bytes
        /// </summary>
        public decimal Size { get; set; }

        /// <summary>
        /// The unique identifier of the message
        /// </summary>
        public string Uid { get; set; }
    }
}
