// Stand-in for GsmComm's GsmComm.GsmCommunication.GsmCommMain (the GsmComm library is not served): a GSM modem on a
// serial port, driven with AT commands (AT, AT+CMGF=0, AT+CMGS in PDU mode).
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;
using GsmComm.PduConverter;

namespace GsmComm.GsmCommunication
{
    /// <summary>
    /// Connection to a GSM modem or phone on a serial port that sends short messages.
    /// </summary>
    public class GsmCommMain
    {
        private readonly string mPortName;
        private readonly int mBaudRate;
        private readonly int mTimeout;
        private SerialPort mPort;

        /// <summary>Prepares a connection to the modem on <paramref name="portName"/> (e.g. "COM1" or "/dev/ttyUSB0").</summary>
        /// <param name="portName">The serial port; a bare number n is COMn (on Unix /dev/ttyS(n-1)).</param>
        /// <param name="baudRate">The baud rate.</param>
        /// <param name="timeout">How long to wait for an answer, in milliseconds.</param>
        public GsmCommMain(string portName, int baudRate, int timeout)
        {
            int lNumber;
            mPortName = int.TryParse(portName, out lNumber)
                ? (Environment.OSVersion.Platform == PlatformID.Unix ? "/dev/ttyS" + (lNumber - 1) : "COM" + lNumber)
                : portName;
            mBaudRate = baudRate;
            mTimeout = timeout > 0 ? timeout : 300;
        }

        /// <summary>Raised when the modem confirmed a sent message.</summary>
        public event MessageEventHandler MessageSendComplete;

        /// <summary>Raised when sending a message failed.</summary>
        public event MessageErrorEventHandler MessageSendFailed;

        /// <summary>Opens the serial port.</summary>
        /// <exception cref="CommException">The port could not be opened.</exception>
        public void Open()
        {
            try
            {
                mPort = new SerialPort(mPortName, mBaudRate, Parity.None, 8, StopBits.One)
                {
                    ReadTimeout = mTimeout, WriteTimeout = mTimeout, NewLine = "\r", Encoding = Encoding.ASCII,
                    DtrEnable = true, RtsEnable = true
                };
                mPort.Open();
            }
            catch (Exception ex)
            {
                mPort = null;
                throw new CommException("Unable to open the port " + mPortName + ".", ex);
            }
        }

        /// <summary>Closes the serial port.</summary>
        public void Close()
        {
            var lPort = mPort;
            mPort = null;
            if (lPort != null && lPort.IsOpen) lPort.Close();
            lPort?.Dispose();
        }

        /// <summary>Whether the port is open and the modem answers "AT" with OK.</summary>
        public bool IsConnected()
        {
            if (mPort == null || !mPort.IsOpen) return false;
            try
            {
                ExecuteCommand("AT");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Sends one message in PDU mode.</summary>
        /// <exception cref="MessageServiceErrorException">The modem answered +CMS ERROR.</exception>
        /// <exception cref="CommException">No connection, or no answer in time.</exception>
        public void SendMessage(SmsSubmitPdu pdu)
        {
            try
            {
                ExecuteCommand("AT+CMGF=0");
                Write("AT+CMGS=" + pdu.ActualLength + "\r");
                WaitFor(">");
                Write(pdu + "\u001A");
                ReadAnswer();
                MessageSendComplete?.Invoke(this, new MessageEventArgs(pdu));
            }
            catch (Exception ex)
            {
                MessageSendFailed?.Invoke(this, new MessageErrorEventArgs(pdu, ex));
                throw;
            }
        }

        private string ExecuteCommand(string pCommand)
        {
            Write(pCommand + "\r");
            return ReadAnswer();
        }

        private void Write(string pText)
        {
            if (mPort == null || !mPort.IsOpen) throw new CommException("The port is not open.");
            mPort.DiscardInBuffer();
            mPort.Write(pText);
        }

        // Reads until a final result: OK, ERROR, +CME/+CMS ERROR.
        private string ReadAnswer()
        {
            var lAnswer = new StringBuilder();
            while (true)
            {
                string lLine = ReadLine().Trim();
                if (lLine.Length == 0) continue;
                lAnswer.AppendLine(lLine);
                if (lLine == "OK") return lAnswer.ToString();
                if (lLine.StartsWith("+CMS ERROR:"))
                {
                    int lCode;
                    int.TryParse(lLine.Substring(11).Trim(), out lCode);
                    throw new MessageServiceErrorException("The modem reported " + lLine + ".", lCode, lAnswer.ToString());
                }
                if (lLine == "ERROR" || lLine.StartsWith("+CME ERROR:"))
                    throw new CommException("The modem reported " + lLine + ".");
            }
        }

        private void WaitFor(string pPrompt)
        {
            var lRead = new StringBuilder();
            var lEnd = DateTime.UtcNow.AddMilliseconds(mTimeout * 10);
            while (lRead.ToString().IndexOf(pPrompt, StringComparison.Ordinal) < 0)
            {
                if (DateTime.UtcNow > lEnd) throw new CommException("No prompt from the modem.");
                try { lRead.Append((char)mPort.ReadChar()); }
                catch (TimeoutException) { }
                if (lRead.ToString().Contains("ERROR")) throw new CommException("The modem refused the message.");
            }
        }

        private string ReadLine()
        {
            try
            {
                return mPort.ReadLine();
            }
            catch (TimeoutException ex)
            {
                throw new CommException("No answer from the modem in time.", ex);
            }
        }
    }
}
