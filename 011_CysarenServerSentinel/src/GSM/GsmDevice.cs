using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using GsmComm.GsmCommunication;
using GsmComm.PduConverter;
using Jam.Xml.Serialization;

namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// A GSM modem or phone on a serial port, driven with AT commands (the GsmComm library).
    /// </summary>
    [SentinelObject(HelpUrl = "Hardware_GsmModem.html")]
    [DataContract]
    public class GsmDevice : SmsDeviceBase
    {
        #region Fields

        private string _comPort = "1";
        private BaudRates _baudRate = BaudRates.Baud9600;
        private TimeSpan _timeout = TimeSpan.FromMilliseconds(300);

        #endregion

        #region Properties

        /// <summary>
        ///     The serial port of the modem: a port number ("3" for COM3) or a port name.
        /// </summary>
        [DataMember]
        public virtual string ComPort
        {
            get { return _comPort; }
            set
            {
                if (_comPort == value) return;
                _comPort = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     The baud rate of the serial port.
        /// </summary>
        [DataMember]
        public virtual BaudRates BaudRate
        {
            get { return _baudRate; }
            set
            {
                if (_baudRate == value) return;
                _baudRate = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     How long to wait for the modem's answer.
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public virtual TimeSpan Timeout
        {
            get { return _timeout; }
            set
            {
                if (_timeout == value) return;
                _timeout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        ///     <see cref="Timeout"/> for XML serialization.
        /// </summary>
        [XmlElement("Timeout")]
        [Browsable(false)]
        public virtual XmlTimeSpan TimeoutXml
        {
            get { return Timeout; }
            set { Timeout = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Sends one message in PDU mode through the modem.
        /// </summary>
        protected override void SendMessage(string pRecipient, string pText)
        {
            var lComm = new GsmCommMain(ComPort, (int)BaudRate, (int)Timeout.TotalMilliseconds);
            lComm.Open();
            try
            {
                if (!lComm.IsConnected())
                    throw new GsmDeviceNotConnectedException();
                lComm.SendMessage(new SmsSubmitPdu(pText, pRecipient, string.Empty));
            }
            finally
            {
                lComm.Close();
            }
        }

        #endregion
    }
}
