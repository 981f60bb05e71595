// Stand-in for the maker's framework, Jam.Security.URLSecurity: adds the vendor's web sites to the
// trusted sites zone of the Internet settings (the ZoneMap of the registry; under Mono its emulated registry).
using System;
using Microsoft.Win32;

namespace Jam.Security
{
	/// <summary>
	/// Trusted sites of the Internet settings.
	/// </summary>
	public static class URLSecurity
	{
		/// <summary>
		/// The zone of trusted sites.
		/// </summary>
		private const int TrustedSitesZone = 2;

		private const string ZoneMapDomains = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains";

		/// <summary>
		/// The vendor's site, as the product's own links name it.
		/// </summary>
		private const string VendorDomain = "vendor.example";

		/// <summary>
		/// Adds the maker's web sites (http and https) to the trusted sites.
		/// </summary>
		public static void AddJamSoftwareSites()
		{
			AddTrustedSite(VendorDomain);
		}

		/// <summary>
		/// Adds the web sites of the product line (http and https) to the trusted sites.
		/// </summary>
		public static void AddIxbeBexSites()
		{
			AddTrustedSite(VendorDomain);
		}

		/// <summary>
		/// Marks <paramref name="pDomain"/> and its subdomains as trusted for http and https.
		/// </summary>
		private static void AddTrustedSite(string pDomain)
		{
			using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(ZoneMapDomains + @"\" + pDomain))
			{
				if (lKey == null)
					throw new InvalidOperationException("The Internet settings can not be written.");
				lKey.SetValue("http", TrustedSitesZone, RegistryValueKind.DWord);
				lKey.SetValue("https", TrustedSitesZone, RegistryValueKind.DWord);
			}
		}
	}
}
