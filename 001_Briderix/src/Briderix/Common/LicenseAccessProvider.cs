/*
 * Exposes licensing lookups to the rest of the library: a fixed contract number, the path of the
 * located developer license file, and a machine hash that is returned only when a product key
 * validates.
 */
using System.Reflection;

namespace Briderix.Common
{
	internal class LicenseAccessProvider
	{
		internal static int GetContractVersion()
		{
			return 3;
		}

		internal static string GetDeveloperLicense()
		{
			try
			{
				// Constructing the license finds, decrypts and verifies the file, and any failure
				// in that chain yields null instead of a path.
				return new Licensing.DeveloperLicense(Assembly.GetExecutingAssembly()).GetFullPath();
			}
			catch
			{
				return null;
			}
		}

		internal static uint GenerateActivationCode(string productLicense)
		{
			try
			{
                // The constructor runs only for its checks. It throws when the key is malformed,
                // belongs to another product or version, or has a wrong checksum.
                new Licensing.ProductLicense(productLicense);
                return LicenseManager.GetComputerNameHash();
            }
			catch
			{
                // Zero signals that the key failed validation.
                return 0u;
			}
		}
	}
}
