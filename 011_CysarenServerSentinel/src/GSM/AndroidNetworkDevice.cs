using System;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using Cysaren.DataModel.Attributes;

namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// A phone that sends short messages for the service, reached over TCP at <see cref="Host"/>:<see cref="Port"/>.
    /// Protocol (one request per connection, UTF-8 lines): the service sends "SMS", the recipient and the text with
    /// line breaks written as "\n" (and backslashes as "\\"), each on its own line; the phone answers "OK" or
    /// "ERROR" followed by the reason.
    /// </summary>
    [SentinelObject(HelpUrl = "Hardware_AndroidNetworkDevice.html")]
    [DataContract]
    public class AndroidNetworkDevice : SmsDeviceBase
    {
        #region Fields

        private string _host;
        private int _port = 5335;

        #endregion

        #region Properties

        /// <summary>
        ///     The host name or address of the phone.
        /// </summary>
        [DataMember]
        public virtual string Host
        {
            get { return _host; }
            set
            {
                if (_host == value) return;
                _host = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     The TCP port the phone's application listens on.
        /// </summary>
        [DataMember]
        public virtual int Port
        {
            get { return _port; }
            set
            {
                if (_port == value) return;
                _port = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     How long to wait for the phone, in milliseconds.
        /// </summary>
        protected virtual int TimeoutMilliseconds => 30000;

        #endregion

        #region Methods

        /// <summary>
        ///     Hands one message to the phone and waits for its answer.
        /// </summary>
        protected override void SendMessage(string pRecipient, string pText)
        {
            using (var lClient = new TcpClient())
            {
                lClient.ReceiveTimeout = TimeoutMilliseconds;
                lClient.SendTimeout = TimeoutMilliseconds;
                if (!lClient.ConnectAsync(Host, Port).Wait(TimeoutMilliseconds))
                    throw new GsmDeviceNotConnectedException("No connection to " + Host + ":" + Port + ".");
                using (var lStream = lClient.GetStream())
                using (var lWriter = new StreamWriter(lStream, new UTF8Encoding(false)) { NewLine = "\n" })
                using (var lReader = new StreamReader(lStream, Encoding.UTF8))
                {
                    lWriter.WriteLine("SMS");
                    lWriter.WriteLine(pRecipient);
                    lWriter.WriteLine((pText ?? string.Empty).Replace("\\", "\\\\").Replace("\r\n", "\n").Replace("\n", "\\n"));
                    lWriter.Flush();

                    string lAnswer = lReader.ReadLine();
                    if (lAnswer == null)
                        throw new GsmException("The device closed the connection without an answer.");
                    if (!lAnswer.StartsWith("OK", StringComparison.Ordinal))
                        throw new GsmException(lAnswer.StartsWith("ERROR", StringComparison.Ordinal) ? lAnswer.Substring(5).Trim() : lAnswer);
                }
            }
        }

        #endregion
    }
}
