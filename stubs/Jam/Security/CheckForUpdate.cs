// Stand-in for the maker's framework, Jam.Security.CheckForUpdate: the product's update check. This
// build has no update service: a check finds no newer version (unless forced for a test), nothing
// can be downloaded, and the licence server stand-in refuses every request for a key.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace Jam.Security
{
	/// <summary>
	/// The result of an update check, and what can be done with it.
	/// </summary>
	public sealed class CheckForUpdate
	{
		/// <summary>
		/// Days between two automatic checks.
		/// </summary>
		private const int AutomaticCheckDays = 7;

		private const string AutomaticChecksValue = "AutomaticChecks";
		private const string LastCheckValue = "LastCheck";

		/// <summary>
		/// The vendor's download page.
		/// </summary>
		private const string DownloadPage = "https://vendor.example/customers/downloads.php";

		private CheckForUpdate(Version pCurrentVersion, bool pIsUpdateAvailable)
		{
			NewVersion = pCurrentVersion;
			LastKeyUpdate = pCurrentVersion;
			IsUpdateAvailable = pIsUpdateAvailable;
			IsOperatingSystemSupported = true;
			DownloadClient = new WebClient();
		}

		#region Check

		/// <summary>
		/// Checks for a newer version and records the time of the check.
		/// </summary>
		public static CheckForUpdate Check(CheckForUpdateQaOption pQaOption)
		{
			WriteSetting(LastCheckValue, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
			return new CheckForUpdate(JamUtilsCore.CoreObject.Version, pQaOption == CheckForUpdateQaOption.ForceUpdateAvailable);
		}

		/// <summary>
		/// Whether the program checks for updates by itself (default: yes).
		/// </summary>
		public static bool AutomaticChecksEnabled
		{
			get
			{
				bool lEnabled;
				return !bool.TryParse(ReadSetting(AutomaticChecksValue), out lEnabled) || lEnabled;
			}
			set { WriteSetting(AutomaticChecksValue, value.ToString(CultureInfo.InvariantCulture)); }
		}

		/// <summary>
		/// Whether automatic checks are on and the last check is at least a week old.
		/// </summary>
		public static bool IsAutomaticCheckDue()
		{
			if (!AutomaticChecksEnabled)
				return false;
			DateTime lLastCheck;
			return !DateTime.TryParse(ReadSetting(LastCheckValue), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lLastCheck) ||
				DateTime.UtcNow - lLastCheck >= TimeSpan.FromDays(AutomaticCheckDays);
		}

		#endregion

		#region Result

		/// <summary>Whether a newer version is available.</summary>
		public bool IsUpdateAvailable { get; private set; }

		/// <summary>Whether the newer version runs on this operating system.</summary>
		public bool IsOperatingSystemSupported { get; private set; }

		/// <summary>The newest version.</summary>
		public Version NewVersion { get; private set; }

		/// <summary>The version from which a licence key must be renewed.</summary>
		public Version LastKeyUpdate { get; private set; }

		/// <summary>The client that downloads the new version.</summary>
		public WebClient DownloadClient { get; private set; }

		#endregion

		#region Actions

		/// <summary>
		/// Opens the vendor's download page in the browser.
		/// </summary>
		public void VisitSite()
		{
			Process.Start(new ProcessStartInfo(DownloadPage) { UseShellExecute = true });
		}

		/// <summary>
		/// Asks the licence server for a renewed key. The licence server stand-in refuses every request.
		/// </summary>
		/// <exception cref="UnauthorizedAccessException">Always.</exception>
		public Task<string> GetNewLicenseKey(string pPassword)
		{
			var lResult = new TaskCompletionSource<string>();
			lResult.SetException(new UnauthorizedAccessException("The licence server refused the request for a new key."));
			return lResult.Task;
		}

		/// <summary>
		/// Downloads the setup of the new version into the temporary folder as &lt;product&gt;-Full.exe or
		/// &lt;product&gt;-Demo.exe; <see cref="DownloadClient"/> reports the progress and the end. This build has
		/// no update service: the download is asked of an address that does not exist and ends with that error.
		/// </summary>
		public void DownloadNewVersionAsync(string pNewLicenseKey)
		{
			string lFileName = string.Format(CultureInfo.InvariantCulture,
				JamUtilsCore.CoreObject.ProductType == ProductType.Full ? "{0}-Full.exe" : "{0}-Demo.exe", JamUtilsCore.CoreObject.Product);
			DownloadClient.DownloadFileAsync(new Uri(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "no-update-service", lFileName)),
				System.IO.Path.Combine(System.IO.Path.GetTempPath(), lFileName));
		}

		/// <summary>
		/// Starts the setup of the downloaded version. Nothing can have been downloaded in this build.
		/// </summary>
		/// <exception cref="InvalidOperationException">Always.</exception>
		public void StartInstallation(string pNewLicenseKey)
		{
			throw new InvalidOperationException("No new version has been downloaded.");
		}

		#endregion

		#region Settings

		private static string KeyPath
		{
			get { return @"Software\" + JamUtilsCore.CoreObject.Company + @"\" + JamUtilsCore.CoreObject.Product + @"\CheckForUpdate"; }
		}

		private static string ReadSetting(string pName)
		{
			using (RegistryKey lKey = Registry.CurrentUser.OpenSubKey(KeyPath))
				return lKey == null ? null : lKey.GetValue(pName) as string;
		}

		private static void WriteSetting(string pName, string pValue)
		{
			using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(KeyPath))
				if (lKey != null)
					lKey.SetValue(pName, pValue);
		}

		#endregion
	}
}
