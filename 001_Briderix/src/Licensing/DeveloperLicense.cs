/*
 * Finds, decrypts and verifies a per-machine developer license file, on top of the product key
 * checks inherited from ProductLicense. The constructor runs FindLicenseFile, then LoadFile.
 * LoadFile reads a plain-text header followed by a marker-delimited Base64 block, which is Triple
 * DES decrypted into three lines: the license key, an encrypted content hash and a DSA signature.
 * ParseLicenseData checks these in order: first the key (product, version, checksum and machine
 * key), then that the decrypted content hash repeats the key, then the signature over the content
 * hash. The constructor reports every failure as one LicenseBadDeveloperFileException that carries
 * the attempted path.
 */
using System;
using System.Text;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.CompilerServices;

namespace Licensing
{
	internal class DeveloperLicense : ProductLicense, ICryptoTransformSource
	{
		private const string BeginMarker = "BEGIN LICENSE DATA";

        private const string EndMarker = "END LICENSE DATA";

		/// <summary>
		/// The fifth dash-separated part of the key. For an exact DeveloperLicense it must equal
		/// ComputeMachineKey for this computer.
		/// </summary>
		protected string DeveloperKey;

		protected string FileName;

		/// <summary>
		/// The absolute path of the loaded file, which LicenseAccessProvider hands out.
		/// </summary>
		protected string FullPath;

		/// <summary>
		/// Header lines up to the first blank line, each ending in CRLF.
		/// </summary>
		protected string Header;

		/// <summary>
		/// The first line of the decrypted content hash.
		/// </summary>
		protected string LicenseText;

		protected string Signature;

		/// <summary>
		/// The second line of the license data, still encrypted. It is decrypted for the key match
		/// and signed as it stands.
		/// </summary>
		protected string ContentHash;

		internal DeveloperLicense()
		{
		}

		internal DeveloperLicense(Assembly assembly)
		{
			// text stays null if FindLicenseFile throws, so the wrapping exception may carry a
			// null path.
			string text = null;
			try
			{
				text = FindLicenseFile();
				LoadFile(text);
				// Rebuilt from the parsed parts, so the key ends up as
				// code-version-edition-checksum-developerkey.
				LicenseKey = BuildLicenseKey();
			}
			catch (Exception reason)
			{
				throw new Briderix.Snmp.LicenseBadDeveloperFileException(text, reason);
			}
		}

		/// <summary>
		/// Looks first in the folder registered under the AssemblyFoldersEx key for this product
		/// version, then next to the executing assembly. Returns null when neither place has the
		/// file.
		/// </summary>
		internal static string FindLicenseFile()
		{
			string str = "Briderix " + Briderix.Common.LicenseManager.GetProductVersionString();
			Microsoft.Win32.RegistryKey registryKey;
            // A process with 8-byte pointers is 64-bit, so it reads the 32-bit registry view under
            // Wow6432Node.
            if (IntPtr.Size == 8)
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Microsoft\\.NETFramework\\v2.0.50727\\AssemblyFoldersEx\\" + str, false);
            }
            else
            {
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\.NETFramework\\v2.0.50727\\AssemblyFoldersEx\\" + str, false);
            }
			string text = Assembly.GetExecutingAssembly().GetName().Name;
            // Strips a trailing ".45" so the suffixed assembly uses the same file name as the
            // plain one; an assembly named Foo.45 looks for Foo.developer.dartlic.
            if (text.EndsWith(".45"))
            {
                text = text.Substring(0, text.Length - 3);
            }
			text += ".developer.dartlic";
			string text2 = "";
			if (registryKey != null)
			{
				// The key's default value holds a folder. When that value is missing or empty, no
				// path is combined and File.Exists rejects what remains.
				text2 = (string)registryKey.GetValue("");
				if (!string.IsNullOrEmpty(text2))
				{
					text2 = Path.Combine(text2, text);
				}
				if (File.Exists(text2))
				{
					return text2;
				}
			}
			// Fallback: the directory of the executing assembly's path as reported by
			// LicenseManager.
			string text3 = Briderix.Common.LicenseManager.GetAssemblyPath(Assembly.GetExecutingAssembly());
			if (!string.IsNullOrEmpty(text3))
			{
				text3 = Path.Combine(Path.GetDirectoryName(text3), text);
                if (File.Exists(text3))
                {
                    return text3;
                }
			}
			return null;
		}

		internal string GetDeveloperKey()
		{
			return DeveloperKey;
		}

		internal string GetFileName()
		{
			return FileName;
		}

		internal string GetFullPath()
		{
			return FullPath;
		}

		private void LoadFile(string path)
		{
			// A null or empty path means FindLicenseFile found nothing, and it is reported the
			// same way as a path that does not exist.
			if (string.IsNullOrEmpty(path))
			{
				throw new Briderix.Snmp.LicenseNotFoundException(path);
			}
			FileInfo fileInfo = new FileInfo(path);
			if (!fileInfo.Exists)
			{
				throw new Briderix.Snmp.LicenseNotFoundException(path);
			}
			FileName = fileInfo.Name;
			FullPath = fileInfo.FullName;
			using (Stream stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read))
			{
				ReadLicense(stream);
			}
		}

		private void ReadLicense(Stream stream)
		{
			using (StreamReader streamReader = new StreamReader(stream))
			{
				Header = ReadHeader(streamReader);
				// A header beginning with this tag ends reading before any key data is parsed, so
				// DeveloperKey and the product fields stay unset.
				if (Header.StartsWith("[DARTCOM]"))
				{
					return;
                }
				string arg = ReadLicenseBlock(streamReader);
				string text = Decrypt(arg, GetTransform(false));
                ParseLicenseData(text);
			}
		}

		/// <summary>
		/// The decrypted block must have at least three lines: the key, the encrypted content hash
		/// and a Base64 DSA signature. Extra lines are ignored. Carriage returns are dropped first,
		/// so CRLF and LF data split the same way.
		/// </summary>
		private string[] ParseLicenseData(string data)
		{
			data = data.Replace("\r", "");
            string[] array = data.Split(new char[1] { '\n' });
            if (array.Length < 3)
            {
				throw new Briderix.Snmp.LicenseFormatException("The developer license data is not long enough.");
            }
            string key = array[0];
            ParseLicenseKey(key);
            ContentHash = array[1];
            VerifyContents(ContentHash, key);
            Signature = array[2];
            VerifySignature(ContentHash, Signature);
			return array;
		}

        /// <summary>
        /// Consumes lines up to and including the first blank or whitespace-only line, or up to the
        /// end of the stream, leaving the reader at the license block.
        /// </summary>
        private string ReadHeader(TextReader reader)
        {
            string text = "";
            while (true)
            {
                string text2 = reader.ReadLine();
                if (text2 == null || text2.Trim().Length == 0)
                {
                    break;
                }
                text = text + text2 + "\r\n";
            }
            return text;
        }

        /// <summary>
        /// Skips blank lines, then requires the first non-blank line to contain the begin marker.
        /// It joins every later line until one contains the end marker. Line breaks are dropped, so
        /// Base64 wrapped across lines joins back into one string. Reaching the end of the stream
        /// before the end marker, or finding nothing between the markers, throws.
        /// </summary>
        private string ReadLicenseBlock(TextReader reader)
		{
			string text = "";
			while (text != null && text.Trim().Length == 0)
			{
                text = reader.ReadLine();
            }
			if (string.IsNullOrEmpty(text) || text.IndexOf("BEGIN LICENSE DATA") < 0)
			{
				throw new Briderix.Snmp.LicenseFormatException("The license block does not begin properly.");
			}
			StringBuilder stringBuilder = new StringBuilder();
			while (true)
			{
                string text2 = reader.ReadLine();
                if (text2 == null)
				{
					throw new Briderix.Snmp.LicenseFormatException("The license block does not terminate properly.");
				}
				if (text2.IndexOf("END LICENSE DATA") >= 0)
				{
					break;
				}
                stringBuilder.Append(text2);
			}
            if (stringBuilder.Length == 0)
            {
				throw new Briderix.Snmp.LicenseFormatException("The license block was empty.");
            }
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Appends the developer part to the product form of the key.
		/// </summary>
		protected override string BuildLicenseKey()
		{
			return base.BuildLicenseKey() + "-" + DeveloperKey;
		}

		/// <summary>
		/// Runs the base product checks first, which also require at least four parts. The machine
		/// check applies only when the runtime type is exactly DeveloperLicense, so derived classes
		/// skip it.
		/// </summary>
		protected override string[] ParseLicenseKey(string key)
		{
			string[] array = base.ParseLicenseKey(key);
            if (array.Length < 5)
            {
				throw new Briderix.Snmp.LicenseFormatException(string.Format("The developer license key is not long enough. \r\n Key: {0}", (object)key));
            }
			DeveloperKey = array[4];
			if (GetType() == typeof(DeveloperLicense) && DeveloperKey != ComputeMachineKey(Briderix.Common.LicenseManager.GetComputerNameHash()))
			{
				throw new Briderix.Snmp.LicenseVerificationException("The developer license key will not work for the current computer.");
            }
			return array;
		}

		/// <summary>
		/// Decrypts the content hash with the same Triple DES transform. Its first line is kept as
		/// LicenseText, and its second line must equal the key line exactly. Fewer than two lines
		/// throws IndexOutOfRangeException, which the constructor wraps.
		/// </summary>
		private void VerifyContents(string content, string key)
		{
			string text = Decrypt(content, ((ICryptoTransformSource)this).GetCryptoTransform(false));
			text = text.Replace("\r", "");
            string[] array = text.Split(new char[1] { '\n' });
            LicenseText = array[0];
            string a2 = array[1];
            if (key != a2)
            {
                throw new Briderix.Snmp.LicenseVerificationException("The license contents do not match the license key.");
            }
        }

        /// <summary>
        /// Hashes the ASCII bytes of the still-encrypted content hash with SHA-1 and checks the
        /// Base64 signature against the embedded DSA public key. Malformed Base64 in the signature
        /// throws FormatException rather than the verification exception.
        /// </summary>
        private void VerifySignature(string content, string signature)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(content);
            using (SHA1 sHA = new SHA1CryptoServiceProvider())
            {
                byte[] rgbHash = sHA.ComputeHash(bytes);
                using (DSACryptoServiceProvider dSACryptoServiceProvider = new DSACryptoServiceProvider())
                {
                    DSASignatureDeformatter dSASignatureDeformatter = new DSASignatureDeformatter(dSACryptoServiceProvider);
                    dSACryptoServiceProvider.ImportParameters(BriderixDSAParameters);
                    byte[] rgbSignature = Convert.FromBase64String(signature);
                    if (!dSASignatureDeformatter.VerifySignature(rgbHash, rgbSignature))
                    {
                        throw new Briderix.Snmp.LicenseVerificationException("The license contents are not properly digitally signed.");
                    }
                }
            }
        }

        /// <summary>
        /// Takes the product form of the key, without the developer part, and appends the machine
        /// hash as four little-endian bytes. HashToString then reduces that to six hex characters.
        /// For example, a hash of 0x0A0B0C0D appends the bytes 0D, 0C, 0B, 0A.
        /// </summary>
        private string ComputeMachineKey(uint machineHash)
        {
            string text = base.BuildLicenseKey();
            byte[] array = new byte[text.Length + 4];
            for (int i = 0; i < text.Length; i++)
            {
                array[i] = Encoding.ASCII.GetBytes(text)[i];
            }
            array[text.Length] = (byte)(machineHash % 256u);
            array[text.Length + 1] = (byte)(machineHash / 256u % 256u);
            array[text.Length + 2] = (byte)(machineHash / 65536u % 256u);
            array[text.Length + 3] = (byte)(machineHash / 16777216u % 256u);
            return HashToString(array);
        }

        /// <summary>
        /// Builds a Triple DES transform from the ASCII bytes of two fixed strings: 16 bytes for
        /// the key and 8 for the IV.
        /// </summary>
        ICryptoTransform ICryptoTransformSource.GetCryptoTransform(bool encrypt)
        {
            using (TripleDESCryptoServiceProvider tripleDESCryptoServiceProvider = new TripleDESCryptoServiceProvider())
            {
                byte[] array = Encoding.ASCII.GetBytes("TRIPLE_DES_KEY16");
                byte[] array2 = Encoding.ASCII.GetBytes("DES_IV08");
                return encrypt ? tripleDESCryptoServiceProvider.CreateEncryptor(array, array2) : tripleDESCryptoServiceProvider.CreateDecryptor(array, array2);
            }
        }

        /// <summary>
        /// Base64-decodes data and reads the plaintext in a single Read, into a buffer sized to the
        /// Base64 length, which is never less than the decoded length. The bytes are read as ASCII.
        /// Any failure, including bad Base64 or bad padding, becomes a
        /// LicenseVerificationException.
        /// </summary>
        private string Decrypt(string data, ICryptoTransform transform)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
                    {
                        byte[] array = new byte[data.Length];
                        int count = cryptoStream.Read(array, 0, array.Length);
                        return Encoding.ASCII.GetString(array, 0, count);
                    }
                }
            }
            catch (Exception)
            {
                throw new Briderix.Snmp.LicenseVerificationException("The license contents is corrupt and could not be decrypted.");
            }
        }

        private ICryptoTransform GetTransform(bool encrypt)
        {
            return ((ICryptoTransformSource)this).GetCryptoTransform(encrypt);
        }

        /// <summary>
        /// The public key for VerifySignature, rebuilt from Base64 constants on every access.
        /// </summary>
        private DSAParameters BriderixDSAParameters
        {
            get
            {
                DSAParameters result = default(DSAParameters);
                result.P = Convert.FromBase64String("gC5LjDDKZcYPdoAlOUCb/5fzDgZcZSFCDXFagYXzTzZJCeIAXzmf9LpK4Sn7S01+I2FuQWRhJrUHbPOSsvi4Tsfnrf7fjIoTASHCqwhk5h/hykId1P8c8WpvrKeeQTusYkC24bN5E+6UzYUq/aE3ioYA29z/aK6tZiaEOKwwXJc=");
                result.Q = Convert.FromBase64String("xUBwiOFlZEtRGfR4ky/6cPNPHnE=");
                result.G = Convert.FromBase64String("fT4S7TboeNaJ317XpKS6Ipwjti2hF+A4IfPikh3scd9/bPkv/qNuXiuLxfmMhFVQbqN5wXbDbzi/RoNVUUoB9fhnOcnONS+DUZbPxn2VnJzy5pwsepA6Bs/UT5znVMGZyNhWHJYNSrUasRxeCV8fykMFO+KSjP9nCfU6hPpyCnw=");
                result.Y = Convert.FromBase64String("S+7RCynSNC8YHaHWuXH34RH1Mq+dVVP/6wMiI8TBP+1onjNdjWYyXduBm4Mzt9bxGmcDjSrGkUfaaz71B8bGdxtXkeQu8RB7VrFiMumudaaa7QTCBZ49yBNCXP+DjUezJuB8V5MEgZieNGbMc4tNatfDSCPPR6w3pgFupkzUQR0=");
                result.J = Convert.FromBase64String("pluCpwod+DXk4lGYH+OLRG7UGXXRb0/784OX2f6cqYzmFmCrsltyMqkoy9ich3O4XrFGALiFfLgPfDFwNDT4NpcGdiLyQa083ymvfvgFSufi0RKH4J7YybGqnod5m6X+v72NGQDj8TTgANz2");
                result.Seed = Convert.FromBase64String("b1whegm9T1RbzE0EU07ktH0IZpw=");
                byte[] value = Convert.FromBase64String("Aio=");
                result.Counter = BitConverter.ToInt16(value, 0);
                return result;
            }
        }
	}
}
