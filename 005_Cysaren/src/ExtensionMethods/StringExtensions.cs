using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to strings
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Cuts the string to at most pMaxLength characters; null stays null.
        /// </summary>
        public static string Truncate(this string pValue, int pMaxLength)
        {
            if (pValue == null || pValue.Length <= pMaxLength)
                return pValue;

            return pValue.Substring(0, Math.Max(0, pMaxLength));
        }

        /// <summary>
        /// string.Format with the current culture.
        /// </summary>
        public static string FormatString(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, pFormat, pArgs);
        }

        /// <summary>
        /// string.Format with the invariant culture, for texts that are stored or parsed again.
        /// </summary>
        public static string FormatStringInv(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.InvariantCulture, pFormat, pArgs);
        }

        /// <summary>
        /// Turns plain text into HTML: the text is HTML-encoded and each line break becomes &lt;br /&gt;; null gives "".
        /// </summary>
        public static string TxtToHTML(this string pText)
        {
            if (string.IsNullOrEmpty(pText))
                return string.Empty;

            return System.Net.WebUtility.HtmlEncode(pText).Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", "<br />" + Environment.NewLine);
        }

        public static bool IsNullOrEmpty(this string pValue)
        {
            return string.IsNullOrEmpty(pValue);
        }

        public static bool IsNotNullOrEmpty(this string pValue)
        {
            return !string.IsNullOrEmpty(pValue);
        }

        /// <summary>
        /// Puts a space between the words of a camel-case name, e.g. "NotEqual" gives "Not Equal".
        /// </summary>
        public static string SplitCamelCase(this string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
                return pValue;

            return System.Text.RegularExpressions.Regex.Replace(pValue, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// The value of the System.Environment property with this name (e.g. "MachineName"), or
        /// else of the environment variable with this name; null when neither exists.
        /// </summary>
        public static string GetFromSystemEnvironment(this string pName)
        {
            if (string.IsNullOrEmpty(pName))
                return null;

            var lProperty = typeof(Environment).GetProperty(pName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            if (lProperty != null)
                return Convert.ToString(lProperty.GetValue(null, null), CultureInfo.InvariantCulture);

            return Environment.GetEnvironmentVariable(pName);
        }

        /// <summary>
        /// Joins the non-empty entries with the separator.
        /// </summary>
        public static string Shrink(this IEnumerable<string> pValues, string pSeparator)
        {
            if (pValues == null)
                return string.Empty;

            return string.Join(pSeparator, pValues.Where(i => !string.IsNullOrEmpty(i)));
        }

        /// <summary>
        /// Creates an instance of the type with the given (full or assembly-qualified) name, looked
        /// up in the loaded assemblies.
        /// </summary>
        public static T Instantiate<T>(this string pTypeName) where T : class
        {
            if (string.IsNullOrEmpty(pTypeName))
                throw new ArgumentNullException(nameof(pTypeName));

            var lType = Type.GetType(pTypeName, false)
                        ?? AppDomain.CurrentDomain.GetAssemblies()
                                    .Select(a => a.GetType(pTypeName, false))
                                    .FirstOrDefault(t => t != null);
            if (lType == null)
                throw new TypeLoadException(pTypeName);

            return (T)Activator.CreateInstance(lType, true);
        }

        /// <summary>
        /// Opens no connection, only creates it from a connection definition
        /// ("assembly;type;connection string", see <see cref="Cysaren.Data.Utils.GetDatabaseConnection"/>).
        /// </summary>
        public static DbConnection GetDatabaseConnection(this string pConnectionString)
        {
            return Cysaren.Data.Utils.GetDatabaseConnection(pConnectionString);
        }

        /// <summary>
        /// Encrypts the text with AES; the key is derived from pKey with SHA-256 and the random IV is
        /// stored in front of the cipher text. The result is Base64. Null stays null.
        /// </summary>
        public static string Encrypt(this string pPlainText, string pKey)
        {
            if (pPlainText == null)
                return null;

            using (var lAes = Aes.Create())
            {
                lAes.Key = DeriveKey(pKey);
                lAes.GenerateIV();
                using (var lStream = new MemoryStream())
                {
                    lStream.Write(lAes.IV, 0, lAes.IV.Length);
                    using (var lCrypto = new CryptoStream(lStream, lAes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var lBytes = Encoding.UTF8.GetBytes(pPlainText);
                        lCrypto.Write(lBytes, 0, lBytes.Length);
                    }
                    return Convert.ToBase64String(lStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text made by <see cref="Encrypt"/> with the same key. Null or empty stays as
        /// it is; a text that is not valid cipher text under this key throws CryptographicException.
        /// </summary>
        public static string Decrypt(this string pCipherText, string pKey)
        {
            if (string.IsNullOrEmpty(pCipherText))
                return pCipherText;

            byte[] lData;
            try
            {
                lData = Convert.FromBase64String(pCipherText);
            }
            catch (FormatException ex)
            {
                throw new CryptographicException("The text is not encrypted.", ex);
            }

            using (var lAes = Aes.Create())
            {
                var lIv = new byte[lAes.BlockSize / 8];
                if (lData.Length < lIv.Length)
                    throw new CryptographicException("The text is not encrypted.");

                Array.Copy(lData, lIv, lIv.Length);
                lAes.Key = DeriveKey(pKey);
                lAes.IV = lIv;
                using (var lStream = new MemoryStream(lData, lIv.Length, lData.Length - lIv.Length))
                using (var lCrypto = new CryptoStream(lStream, lAes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var lReader = new StreamReader(lCrypto, Encoding.UTF8))
                {
                    return lReader.ReadToEnd();
                }
            }
        }

        private static byte[] DeriveKey(string pKey)
        {
            using (var lHash = SHA256.Create())
            {
                return lHash.ComputeHash(Encoding.UTF8.GetBytes(pKey ?? string.Empty));
            }
        }
    }
}
