/*
 * Parses and validates a dash-separated product key of the form code-version-edition-checksum,
 * leaving any further parts to subclasses. Parsing splits the key into fields, then requires three
 * things: the code starts with the configured product prefix; the version matches the executing
 * assembly, unless that assembly's major version is 1 or its minor version is 0; and the checksum
 * equals a hash of code-version-edition. HashToString is the shared hash, made of ten chained
 * CRC-style passes reduced to six lowercase hex characters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace Licensing
{
	internal class ProductLicense : LicenseKeyBase
	{
		protected string ProductCode;

		protected string Version;

		protected int MajorVersion;

		protected int MinorVersion;

		protected string Edition;

		protected string Checksum;

		/// <summary>
		/// The number of bytes of the final hash turned into hex, at two characters each, so
		/// checksums are six characters long.
		/// </summary>
		private static int ChecksumByteCount = 3;

		/// <summary>
		/// How many CRC passes HashToString chains.
		/// </summary>
		private static ulong HashRounds = 10uL;

		/// <summary>
		/// Validates on construction, so an invalid key throws from the constructor.
		/// </summary>
		internal ProductLicense(string key)
			: base(key)
		{
			ParseLicenseKey(key);
		}

		protected ProductLicense()
		{
		}

		internal string GetProductCode()
		{
			return ProductCode;
		}

		internal bool IsPerpetual()
		{
			// A trailing P on the product code marks a perpetual license; the check is
			// case-sensitive.
			return ProductCode.EndsWith("P");
		}

		internal string GetVersion()
		{
			return Version;
		}

		internal int GetMajorVersion()
		{
			return MajorVersion;
		}

		internal int GetMinorVersion()
		{
			return MinorVersion;
		}

		internal string GetEdition()
		{
			return Edition;
		}

		internal string GetChecksum()
		{
			return Checksum;
		}

		protected virtual string[] ParseLicenseKey(string key)
		{
			// Fills ProductCode and the other fields before they are checked below.
			string[] array = SplitKeyParts(key);
			string text = Briderix.Common.LicenseManager.GetConfiguration();
            if (!ProductCode.StartsWith(text, StringComparison.OrdinalIgnoreCase))
			{
				throw new Briderix.Snmp.LicenseVerificationException("The product license is for another product.(" + ProductCode + " vs. " + text + ")");
			}
			System.Version version = Assembly.GetExecutingAssembly().GetName().Version;
			if (version.Major != 1 && version.Minor != 0)
			{
                if (version.Major != MajorVersion || version.Minor != MinorVersion)
                {
					throw new Briderix.Snmp.LicenseVerificationException("The product license is for another version of the product.");
                }
			}
			if (Checksum != ComputeChecksum())
			{
				throw new Briderix.Snmp.LicenseVerificationException("The product license is invalid.");
			}
			return array;
		}

		protected virtual string BuildLicenseKey()
		{
			return GetKeyBody() + "-" + Checksum;
		}

		/// <summary>
		/// Requires at least four parts; the error lists each part found. Extra parts are returned
		/// for subclasses such as DeveloperLicense.
		/// </summary>
		protected string[] SplitKeyParts(string key)
		{
            string[] obj = key.Split(new char[1] { '-' });
            if (obj.Length < 4)
            {
                StringBuilder stringBuilder = new StringBuilder();
                for (int i = 0; i < obj.Length; i++)
                {
                    stringBuilder.Append("Part [");
                    stringBuilder.Append(i);
                    stringBuilder.Append("] :");
                    stringBuilder.AppendLine(obj[i]);
                }
                string value = stringBuilder.ToString();
                stringBuilder = (StringBuilder)null;
                throw new Briderix.Snmp.LicenseFormatException(string.Format("The product license key is not long enough.\r\n Product License: {0}\r\n{1}", (object)key, (object)value));
            }
            ProductCode = obj[0];
            Version = obj[1];
            MajorVersion = ParseVersionPart(Version, 0);
            MinorVersion = ParseVersionPart(Version, 1);
            Edition = obj[2];
            Checksum = obj[3];
            return obj;
		}

		private string GetKeyBody()
		{
			return ProductCode + "-" + Version + "-" + Edition;
		}

		/// <summary>
		/// Returns the dotted part at index as an integer, or 0 when that part is missing or not
		/// numeric: "5.2" gives 5 and 2, and "5" gives 5 and 0.
		/// </summary>
		private int ParseVersionPart(string version, int index)
		{
			try
			{
                string[] array = version.Split(new char[1] { '.' });
				return int.Parse(array[index]);
			}
			catch
			{
				return 0;
			}
		}

		protected string ComputeChecksum()
		{
			string text = GetKeyBody();
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			return HashToString(bytes);
		}

		/// <summary>
		/// Each pass runs CrcRound with the same seed over the previous pass's output, then copies
		/// the result back into data, so the caller's array is overwritten. Only the first three
		/// bytes of the last output are used, each written low nibble first: the byte 0x3C gives
		/// "c3". Input shorter than three bytes fails at the indexing.
		/// </summary>
		protected string HashToString(byte[] data)
		{
			byte[] array = new byte[data.Length];
			byte[] array2 = data;
			ulong[] table = new ulong[256];
			ulong num = 2938327934uL;
			BuildCrcTable(table);
			for (ulong num2 = 0uL; num2 < HashRounds; num2 = (ulong)((long)num2 + 1L))
			{
				CrcRound(num, array2, array, table);
				array.CopyTo(array2, 0);
			}
			string text = "";
			for (int i = 0; i < ChecksumByteCount; i++)
			{
				text += ToHexChar((byte)(array[i] % 16));
				text += ToHexChar((byte)(array[i] / 16));
			}
			return text;
		}

		/// <summary>
		/// Each entry is its index shifted right eight times, with the constant XORed in whenever
		/// the bit shifted out is 1, which is the usual table for a reflected CRC-32.
		/// </summary>
		private void BuildCrcTable(ulong[] table)
		{
			for (ulong num = 0uL; num < 256; num = (ulong)((long)num + 1L))
			{
				ulong num2 = num;
				for (ulong num3 = 0uL; num3 < 8; num3 = (ulong)((long)num3 + 1L))
				{
					num2 = ((num2 % 2 != 1) ? (num2 >> 1) : (3988292384u ^ (num2 >> 1)));
				}
				table[num] = num2;
			}
		}

		/// <summary>
		/// A table-driven CRC update that starts from the seed XOR all ones. After each input byte,
		/// the low byte of the running value is written to output in reverse position, so the first
		/// byte's result lands last. HashToString ignores the returned value.
		/// </summary>
		private ulong CrcRound(ulong seed, byte[] input, byte[] output, ulong[] table)
		{
			ulong num = seed ^ 0xFFFFFFFFu;
			for (uint num2 = 0u; num2 < input.Length; num2++)
			{
				num = (table[(num ^ input[num2]) % 256] ^ (num >> 8));
				output[input.Length - num2 - 1] = (byte)(num % 256);
			}
			return num ^ 0xFFFFFFFFu;
		}

		/// <summary>
		/// Maps 0–9 to '0'–'9' (48 is '0') and 10–15 to 'a'–'f' (10 + 87 is 'a').
		/// </summary>
		private char ToHexChar(byte value)
		{
			if (value < 10)
			{
				return (char)(value + 48);
			}
			return (char)(value + 87);
		}
	}
}
