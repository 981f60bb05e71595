namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// A connection to a <see cref="GsmDevice"/> for queries outside of sending, such as the remaining credit.
    /// </summary>
    public interface IGsmCommunication
    {
        /// <summary>Connects to the modem; false when it does not answer.</summary>
        bool Connect(GsmDevice pDevice);

        /// <summary>Closes the connection.</summary>
        void Disconnect();

        /// <summary>Asks the network for the remaining credit and returns its answer.</summary>
        /// <exception cref="GsmException">The modem or the network refused the query.</exception>
        string GetCreditResponse();
    }
}
