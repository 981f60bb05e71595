// Stand-in for GsmComm's GsmComm.PduConverter.TextDataConverter (the GsmComm library is not served): converts text
// to and from the GSM 03.38 default alphabet, one char per septet code (extension characters as ESC + code).
using System.Collections.Generic;
using System.Text;

namespace GsmComm.PduConverter
{
    /// <summary>
    /// Converts between text and the GSM 7-bit default alphabet, where each char of a 7-bit string holds one septet.
    /// </summary>
    public static class TextDataConverter
    {
        private const char Escape = (char)0x1B;
        private const char Replacement = '?';

        // GSM 03.38 default alphabet, index = septet code (0x1B is the escape to the extension table).
        private const string Alphabet =
            "@\u00A3$\u00A5\u00E8\u00E9\u00F9\u00EC\u00F2\u00C7\n\u00D8\u00F8\r\u00C5\u00E5" +
            "\u0394_\u03A6\u0393\u039B\u03A9\u03A0\u03A8\u03A3\u0398\u039E\u001B\u00C6\u00E6\u00DF\u00C9" +
            " !\"#\u00A4%&'()*+,-./0123456789:;<=>?" +
            "\u00A1ABCDEFGHIJKLMNOPQRSTUVWXYZ\u00C4\u00D6\u00D1\u00DC\u00A7" +
            "\u00BFabcdefghijklmnopqrstuvwxyz\u00E4\u00F6\u00F1\u00FC\u00E0";

        // Extension table: character -> code following the escape.
        private static readonly Dictionary<char, char> Extension = new Dictionary<char, char>
        {
            { '\f', (char)0x0A }, { '^', (char)0x14 }, { '{', (char)0x28 }, { '}', (char)0x29 }, { '\\', (char)0x2F },
            { '[', (char)0x3C }, { '~', (char)0x3D }, { ']', (char)0x3E }, { '|', (char)0x40 }, { '\u20AC', (char)0x65 }
        };

        /// <summary>Converts text to the 7-bit alphabet; characters it cannot hold become '?'.</summary>
        public static string StringTo7Bit(string data)
        {
            bool lInvalid;
            return StringTo7Bit(data, false, out lInvalid);
        }

        /// <summary>
        /// Converts text to the 7-bit alphabet. With <paramref name="throwExceptions"/> an unknown character throws;
        /// otherwise it becomes '?' and <paramref name="charsReplaced"/> is set.
        /// </summary>
        public static string StringTo7Bit(string data, bool throwExceptions, out bool charsReplaced)
        {
            charsReplaced = false;
            var lResult = new StringBuilder();
            foreach (char c in data ?? string.Empty)
            {
                int lCode = c == Escape ? -1 : Alphabet.IndexOf(c);
                char lExt;
                if (lCode >= 0)
                    lResult.Append((char)lCode);
                else if (Extension.TryGetValue(c, out lExt))
                    lResult.Append(Escape).Append(lExt);
                else if (throwExceptions)
                    throw new System.ArgumentException("The character '" + c + "' has no GSM 7-bit representation.");
                else
                {
                    lResult.Append((char)Alphabet.IndexOf(Replacement));
                    charsReplaced = true;
                }
            }
            return lResult.ToString();
        }

        /// <summary>Converts a 7-bit string (one septet code per char) back to text.</summary>
        public static string SevenBitToString(string data)
        {
            var lResult = new StringBuilder();
            string s = data ?? string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                int lCode = s[i] & 0x7F;
                if (lCode == Escape && i + 1 < s.Length)
                {
                    char lNext = (char)(s[++i] & 0x7F);
                    char lText = ' ';
                    foreach (var lPair in Extension)
                        if (lPair.Value == lNext) lText = lPair.Key;
                    lResult.Append(lText);
                }
                else
                    lResult.Append(Alphabet[lCode]);
            }
            return lResult.ToString();
        }
    }
}
