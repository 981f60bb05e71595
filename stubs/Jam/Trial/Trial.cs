// Stand-in for the maker's framework, Jam.Trial: the trial of an unlicensed installation. The first
// Install records the installation date (HKCU\Software\<company>\<product>\Trial, InstallDate; under
// Mono its emulated registry); later installs keep it, so the trial counts from the first one.
using System;
using System.Globalization;
using Jam.Security;
using Microsoft.Win32;

namespace Jam
{
	/// <summary>
	/// The trial of the running product; <see cref="Instance"/> is null once a valid licence key is installed.
	/// </summary>
	public sealed class Trial
	{
		private const string InstallDateValue = "InstallDate";

		private static readonly Trial cInstance = new Trial();

		private Trial()
		{
		}

		/// <summary>
		/// The trial, or null when a valid licence key is installed (the protection accepts none, so never).
		/// </summary>
		public static Trial Instance
		{
			get { return Armadillo.Instance.IsValidKeyInstalled() ? null : cInstance; }
		}

		/// <summary>
		/// Records today as the installation date, unless a date is recorded already.
		/// </summary>
		public void Install()
		{
			using (RegistryKey lKey = Registry.CurrentUser.CreateSubKey(KeyPath))
			{
				if (lKey == null)
					throw new InvalidOperationException("The trial data can not be written.");
				if (lKey.GetValue(InstallDateValue) == null)
					lKey.SetValue(InstallDateValue, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
			}
		}

		private static string KeyPath
		{
			get { return @"Software\" + JamUtilsCore.CoreObject.Company + @"\" + JamUtilsCore.CoreObject.Product + @"\Trial"; }
		}
	}
}
