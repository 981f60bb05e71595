// Stand-in for GsmComm's exception and event types (the GsmComm library is not served): CommException,
// MessageServiceErrorException and the message events of GsmCommMain.
using System;
using GsmComm.PduConverter;

namespace GsmComm.GsmCommunication
{
    /// <summary>A communication error with the modem.</summary>
    [Serializable]
    public class CommException : Exception
    {
        public CommException(string message) : base(message) { }
        public CommException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>The modem answered with a message service error (+CMS ERROR: n).</summary>
    [Serializable]
    public class MessageServiceErrorException : CommException
    {
        public MessageServiceErrorException(string message, int errorCode, string traceText) : base(message)
        {
            ErrorCode = errorCode;
            TraceText = traceText;
        }

        /// <summary>The +CMS error code.</summary>
        public int ErrorCode { get; }

        /// <summary>The modem's answer.</summary>
        public string TraceText { get; }
    }

    public delegate void MessageEventHandler(object sender, MessageEventArgs e);

    public delegate void MessageErrorEventHandler(object sender, MessageErrorEventArgs e);

    /// <summary>The message a send event is about.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(SmsSubmitPdu pdu) { Pdu = pdu; }
        public SmsSubmitPdu Pdu { get; }
    }

    /// <summary>The message that failed and why.</summary>
    public class MessageErrorEventArgs : MessageEventArgs
    {
        public MessageErrorEventArgs(SmsSubmitPdu pdu, Exception exception) : base(pdu) { Exception = exception; }
        public Exception Exception { get; }
    }
}
