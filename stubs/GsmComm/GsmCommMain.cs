// Stand-in for GsmComm's GsmComm.GsmCommunication.GsmCommMain (the GsmComm library is not served): a GSM modem on a
// serial port, driven with AT commands (AT, AT+CMGF=0, AT+CMGS in PDU mode).
using System;
using System.Collections.Concurrent;
using System.IO;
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
        private Stream mStream;
        private Thread mReader;
        private BlockingCollection<char> mReceived;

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
                try
                {
                    mPort = new SerialPort(mPortName, mBaudRate, Parity.None, 8, StopBits.One) { DtrEnable = true, RtsEnable = true };
                    mPort.Open();
                    mStream = mPort.BaseStream;
                }
                catch (IOException) when (Environment.OSVersion.Platform == PlatformID.Unix && File.Exists(mPortName))
                {
                    // A port without modem control lines (e.g. a pseudo terminal) refuses DTR and RTS: it is used as
                    // a plain character device.
                    mPort?.Dispose();
                    mPort = null;
                    mStream = new FileStream(mPortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
                }
            }
            catch (Exception ex)
            {
                Close();
                throw new CommException("Unable to open the port " + mPortName + ".", ex);
            }

            var lReceived = mReceived = new BlockingCollection<char>();
            var lStream = mStream;
            mReader = new Thread(() =>
            {
                var lBuffer = new byte[256];
                try
                {
                    int n;
                    while ((n = lStream.Read(lBuffer, 0, lBuffer.Length)) > 0)
                        for (int i = 0; i < n; i++) lReceived.Add((char)lBuffer[i]);
                }
                catch (Exception)
                {
                    // The port was closed.
                }
            }) { IsBackground = true, Name = "GsmComm reader " + mPortName };
            mReader.Start();
        }

        /// <summary>Closes the serial port.</summary>
        public void Close()
        {
            var lPort = mPort;
            var lStream = mStream;
            mPort = null;
            mStream = null;
            try
            {
                if (lPort != null)
                {
                    if (lPort.IsOpen) lPort.Close();
                    lPort.Dispose();
                }
                else
                    lStream?.Dispose();
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Whether the port is open and the modem answers "AT" with OK.</summary>
        public bool IsConnected()
        {
            if (mStream == null) return false;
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
                ReadAnswer(mTimeout * 10);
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
            return ReadAnswer(mTimeout);
        }

        private void Write(string pText)
        {
            if (mStream == null) throw new CommException("The port is not open.");
            char c;
            while (mReceived.TryTake(out c)) { }
            var lBytes = Encoding.ASCII.GetBytes(pText);
            mStream.Write(lBytes, 0, lBytes.Length);
            mStream.Flush();
        }

        // Reads until a final result: OK, ERROR, +CME/+CMS ERROR.
        private string ReadAnswer(int pTimeout)
        {
            var lAnswer = new StringBuilder();
            var lEnd = DateTime.UtcNow.AddMilliseconds(pTimeout);
            var lLine = new StringBuilder();
            while (true)
            {
                int lLeft = (int)(lEnd - DateTime.UtcNow).TotalMilliseconds;
                char c;
                if (lLeft <= 0 || !mReceived.TryTake(out c, lLeft))
                    throw new CommException("No answer from the modem in time.");
                if (c != '\r' && c != '\n') { lLine.Append(c); continue; }
                string l = lLine.ToString().Trim();
                lLine.Clear();
                if (l.Length == 0) continue;
                lAnswer.AppendLine(l);
                if (l == "OK") return lAnswer.ToString();
                if (l.StartsWith("+CMS ERROR:"))
                {
                    int lCode;
                    int.TryParse(l.Substring(11).Trim(), out lCode);
                    throw new MessageServiceErrorException("The modem reported " + l + ".", lCode, lAnswer.ToString());
                }
                if (l == "ERROR" || l.StartsWith("+CME ERROR:"))
                    throw new CommException("The modem reported " + l + ".");
            }
        }

        private void WaitFor(string pPrompt)
        {
            var lRead = new StringBuilder();
            var lEnd = DateTime.UtcNow.AddMilliseconds(mTimeout * 10);
            while (lRead.ToString().IndexOf(pPrompt, StringComparison.Ordinal) < 0)
            {
                int lLeft = (int)(lEnd - DateTime.UtcNow).TotalMilliseconds;
                char c;
                if (lLeft <= 0 || !mReceived.TryTake(out c, lLeft)) throw new CommException("No prompt from the modem.");
                lRead.Append(c);
                if (lRead.ToString().Contains("ERROR")) throw new CommException("The modem refused the message.");
            }
        }
    }
}
