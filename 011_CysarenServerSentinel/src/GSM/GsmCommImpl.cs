using System;
using System.IO.Ports;
using System.Text;
using System.Text.RegularExpressions;

namespace Cysaren.ServerSentinel.GSM
{
    /// <summary>
    /// <see cref="IGsmCommunication"/> over the modem's serial port: the credit is asked for with the USSD request
    /// <see cref="CreditUssdCode"/> (AT+CUSD) and the network's answer is returned as text.
    /// </summary>
    public class GsmCommImpl : IGsmCommunication
    {
        /// <summary>The USSD code that asks for the prepaid balance.</summary>
        public const string CreditUssdCode = "*100#";

        private SerialPort mPort;
        private int mTimeout;

        /// <inheritdoc />
        public bool Connect(GsmDevice pDevice)
        {
            Disconnect();
            mTimeout = Math.Max(300, (int)pDevice.Timeout.TotalMilliseconds);
            string lName = pDevice.ComPort;
            int lNumber;
            if (int.TryParse(lName, out lNumber))
                lName = Environment.OSVersion.Platform == PlatformID.Unix ? "/dev/ttyS" + (lNumber - 1) : "COM" + lNumber;
            try
            {
                mPort = new SerialPort(lName, (int)pDevice.BaudRate) { NewLine = "\r", ReadTimeout = mTimeout, WriteTimeout = mTimeout, Encoding = Encoding.ASCII };
                mPort.Open();
                Execute("AT", "OK");
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        /// <inheritdoc />
        public void Disconnect()
        {
            var lPort = mPort;
            mPort = null;
            if (lPort == null) return;
            if (lPort.IsOpen) lPort.Close();
            lPort.Dispose();
        }

        /// <inheritdoc />
        public string GetCreditResponse()
        {
            if (mPort == null) throw new GsmDeviceNotConnectedException();
            // The answer arrives as an unsolicited result: +CUSD: <m>,"<text>",<dcs>
            string lAnswer = Execute("AT+CUSD=1,\"" + CreditUssdCode + "\",15", "+CUSD:");
            var lMatch = Regex.Match(lAnswer, "\\+CUSD:\\s*(\\d)\\s*(?:,\\s*\"([^\"]*)\")?");
            if (!lMatch.Success || lMatch.Groups[1].Value == "4")
                throw new GsmException("The network did not answer the credit query.");
            return lMatch.Groups[2].Value;
        }

        // Sends a command and reads lines until one starts with pExpected; ERROR lines throw.
        private string Execute(string pCommand, string pExpected)
        {
            mPort.DiscardInBuffer();
            mPort.Write(pCommand + "\r");
            var lEnd = DateTime.UtcNow.AddMilliseconds(mTimeout * 30);
            while (DateTime.UtcNow < lEnd)
            {
                string lLine;
                try { lLine = mPort.ReadLine().Trim(); }
                catch (TimeoutException) { continue; }
                if (lLine.StartsWith(pExpected, StringComparison.Ordinal)) return lLine;
                if (lLine.Contains("ERROR")) throw new GsmException("The modem answered " + lLine + ".");
            }
            throw new GsmException("No answer from the modem in time.");
        }
    }
}
