// Stand-in for GsmComm's GsmComm.PduConverter.SmsSubmitPdu (the GsmComm library is not served): an SMS-SUBMIT
// PDU (GSM 03.40) with the 7-bit default alphabet, as the modem takes it after AT+CMGS in PDU mode.
using System;
using System.Text;

namespace GsmComm.PduConverter
{
    /// <summary>
    /// An outgoing short message: text, destination and optional service centre, encoded as an SMS-SUBMIT PDU.
    /// </summary>
    public class SmsSubmitPdu
    {
        /// <summary>Creates the PDU for <paramref name="userDataText"/> to <paramref name="destinationAddress"/>.</summary>
        /// <param name="userDataText">Plain text; it is encoded in the 7-bit default alphabet.</param>
        /// <param name="destinationAddress">The recipient's number; a leading '+' or "00" makes it international.</param>
        /// <param name="smscAddress">The service centre's number, or empty to use the one stored in the modem.</param>
        public SmsSubmitPdu(string userDataText, string destinationAddress, string smscAddress)
        {
            UserDataText = userDataText ?? string.Empty;
            DestinationAddress = destinationAddress ?? string.Empty;
            SmscAddress = smscAddress ?? string.Empty;
        }

        public string UserDataText { get; }
        public string DestinationAddress { get; }
        public string SmscAddress { get; }

        /// <summary>Length in octets of the PDU without the service centre part (the number AT+CMGS takes).</summary>
        public int ActualLength => (ToString().Length - EncodeSmsc().Length) / 2;

        /// <summary>The whole PDU in hex, service centre part first.</summary>
        public override string ToString()
        {
            string lSeptets = TextDataConverter.StringTo7Bit(UserDataText);
            if (lSeptets.Length > 160)
                throw new ArgumentException("The text is longer than one message (160 septets).");
            var lPdu = new StringBuilder(EncodeSmsc());
            lPdu.Append("11");                               // SMS-SUBMIT, relative validity period
            lPdu.Append("00");                               // message reference: set by the phone
            lPdu.Append(EncodeAddress(DestinationAddress, true));
            lPdu.Append("00");                               // protocol identifier
            lPdu.Append("00");                               // data coding: 7-bit default alphabet
            lPdu.Append("AA");                               // validity: 4 days
            lPdu.Append(lSeptets.Length.ToString("X2"));
            lPdu.Append(Hex(Pack(lSeptets)));
            return lPdu.ToString();
        }

        private string EncodeSmsc()
        {
            if (SmscAddress.Length == 0) return "00";
            string lAddress = EncodeAddress(SmscAddress, false);
            return ((lAddress.Length / 2)).ToString("X2") + lAddress;
        }

        // Destination: digit count, type of address, swapped BCD digits. The SMSC form starts at the type octet.
        private static string EncodeAddress(string pNumber, bool pCountDigits)
        {
            string lNumber = pNumber.Trim();
            string lType = "81";
            if (lNumber.StartsWith("+")) { lNumber = lNumber.Substring(1); lType = "91"; }
            else if (lNumber.StartsWith("00")) { lNumber = lNumber.Substring(2); lType = "91"; }
            var lDigits = new StringBuilder();
            foreach (char c in lNumber)
                if (char.IsDigit(c)) lDigits.Append(c);
            string d = lDigits.ToString();
            var lResult = new StringBuilder();
            if (pCountDigits) lResult.Append(d.Length.ToString("X2"));
            else lResult.Length = 0;
            lResult.Append(lType);
            if (d.Length % 2 == 1) d += "F";
            for (int i = 0; i < d.Length; i += 2)
                lResult.Append(d[i + 1]).Append(d[i]);
            return lResult.ToString();
        }

        private static byte[] Pack(string pSeptets)
        {
            var lBytes = new byte[(pSeptets.Length * 7 + 7) / 8];
            for (int i = 0; i < pSeptets.Length; i++)
            {
                int lBit = i * 7, lCode = pSeptets[i] & 0x7F;
                lBytes[lBit / 8] |= (byte)(lCode << (lBit % 8));
                if (lBit % 8 > 1 && lBit / 8 + 1 < lBytes.Length)
                    lBytes[lBit / 8 + 1] |= (byte)(lCode >> (8 - lBit % 8));
            }
            return lBytes;
        }

        private static string Hex(byte[] pBytes)
        {
            var s = new StringBuilder();
            foreach (byte b in pBytes) s.Append(b.ToString("X2"));
            return s.ToString();
        }
    }
}
