// Stand-in for the maker's framework, Jam.Utils.StringUtils.
using System;
using System.Globalization;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;

namespace Jam.Utils
{
	/// <summary>
	/// String helpers.
	/// </summary>
	public static class StringUtils
	{
		/// <summary>
		/// A domain name: labels of letters, digits and hyphens (not at a label's ends), 1 to 63 characters each, separated by dots.
		/// </summary>
		private static readonly Regex cDomainName = new Regex(@"^(?=.{1,253}\.?$)([A-Za-z0-9](?:[A-Za-z0-9-]{0,61}[A-Za-z0-9])?)(\.[A-Za-z0-9](?:[A-Za-z0-9-]{0,61}[A-Za-z0-9])?)*\.?$", RegexOptions.Compiled | RegexOptions.CultureInvariant);

		/// <summary>
		/// Replaces every <paramref name="pOldValue"/> in <paramref name="pText"/> by <paramref name="pNewValue"/>,
		/// comparing ordinally; null text gives null.
		/// </summary>
		public static string Replace(string pText, string pOldValue, string pNewValue)
		{
			if (string.IsNullOrEmpty(pText) || string.IsNullOrEmpty(pOldValue))
				return pText;
			var lResult = new StringBuilder(pText.Length);
			int lStart = 0, lIndex;
			while ((lIndex = pText.IndexOf(pOldValue, lStart, StringComparison.Ordinal)) >= 0)
			{
				lResult.Append(pText, lStart, lIndex - lStart).Append(pNewValue);
				lStart = lIndex + pOldValue.Length;
			}
			return lResult.Append(pText, lStart, pText.Length - lStart).ToString();
		}

		/// <summary>
		/// Returns whether <paramref name="pName"/> is a valid domain or host name (an IP address is not one).
		/// </summary>
		public static bool ValidateDomainName(string pName)
		{
			if (string.IsNullOrEmpty(pName))
				return false;
			if (Regex.IsMatch(pName, @"^[0-9.]+$"))
				return false;
			return cDomainName.IsMatch(pName);
		}

		/// <summary>
		/// Returns whether <paramref name="pAddress"/> is a plain mail address local-part@domain.
		/// </summary>
		public static bool ValidateEmailAddress(string pAddress)
		{
			if (string.IsNullOrWhiteSpace(pAddress))
				return false;
			string lAddress = pAddress.Trim();
			try
			{
				var lMailAddress = new MailAddress(lAddress);
				return string.Equals(lMailAddress.Address, lAddress, StringComparison.OrdinalIgnoreCase) &&
					(ValidateDomainName(lMailAddress.Host) || Regex.IsMatch(lMailAddress.Host, @"^\[[0-9A-Fa-f:.]+\]$"));
			}
			catch (FormatException)
			{
				return false;
			}
		}
	}
}
