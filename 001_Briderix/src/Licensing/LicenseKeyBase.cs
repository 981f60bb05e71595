/*
 * The root of the license key types, holding the raw key string that ToString and GetLicenseKey
 * return.
 */
using System.Runtime.CompilerServices;

namespace Licensing
{
	internal class LicenseKeyBase
	{
		protected string LicenseKey;

		internal LicenseKeyBase()
		{
		}

		/// <summary>
		/// Rejects null or empty keys. The parameterless constructor leaves LicenseKey null for
		/// subclasses that build it later.
		/// </summary>
		internal LicenseKeyBase(string key)
		{
            if (string.IsNullOrEmpty(key))
            {
				throw new Briderix.Snmp.LicenseFormatException("The license key can not be null or empty.");
            }
            LicenseKey = key;
		}

        internal string GetLicenseKey()
		{
			return LicenseKey;
		}

		public override string ToString()
		{
			return LicenseKey;
		}
	}
}
