// Stand-in for the maker's framework, Jam.Net.MailHelpers.
using System;
using System.Net.Mail;

namespace Jam.Net
{
	/// <summary>
	/// Helpers for mail addresses.
	/// </summary>
	public static class MailHelpers
	{
		/// <summary>
		/// Returns whether <paramref name="pAddress"/> is one mail address (local-part@domain, optionally
		/// with a display name, as in "Name &lt;a@b.c&gt;") whose domain has a dot or is a bracketed address.
		/// </summary>
		public static bool IsValidEmailAddressLumi(string pAddress)
		{
			if (string.IsNullOrWhiteSpace(pAddress))
				return false;
			try
			{
				var lAddress = new MailAddress(pAddress.Trim());
				return lAddress.Host.IndexOf('.') > 0 || lAddress.Host.StartsWith("[", StringComparison.Ordinal);
			}
			catch (FormatException)
			{
				return false;
			}
		}
	}
}
