// Stand-in for the maker's framework, Jam.ActiveDirectory.ADCache: the directory's mail addresses of a
// user, read once and kept. On a machine that belongs to no domain (as under Mono) callers do not
// reach it (they ask ADUtils.IsUserPartOfDomain first).
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Text;
using Jam.Utils;

namespace Jam.ActiveDirectory
{
	/// <summary>
	/// A cache of directory look-ups; each user is looked up once.
	/// </summary>
	public class ADCache
	{
		#region Fields

		private const string cMailProperty = "mail";
		private const string cProxyAddressesProperty = "proxyAddresses";
		private const string cSmtpPrefix = "smtp:";

		private static readonly ADCache sDefaultInstance = new ADCache();

		private readonly Dictionary<string, StringCollectionEx> mMailAddresses = new Dictionary<string, StringCollectionEx>(StringComparer.OrdinalIgnoreCase);

		#endregion

		#region Properties

		/// <summary>
		/// Gets the cache the application shares.
		/// </summary>
		public static ADCache DefaultInstance
		{
			get { return sDefaultInstance; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the mail addresses of the directory user with the logon name <paramref name="pLogonName"/>
		/// (sAMAccountName, without domain): the primary address first, then the other SMTP addresses;
		/// an empty list if the user is not found. Errors of the directory (such as
		/// <see cref="System.DirectoryServices.ActiveDirectory.ActiveDirectoryServerDownException"/>) reach the caller
		/// and nothing is kept for the user then.
		/// </summary>
		public StringCollectionEx GetMailAddressesOfUser(string pLogonName)
		{
			if (string.IsNullOrEmpty(pLogonName))
				return new StringCollectionEx();
			lock (mMailAddresses)
			{
				StringCollectionEx lAddresses;
				if (!mMailAddresses.TryGetValue(pLogonName, out lAddresses))
				{
					lAddresses = ReadMailAddresses(pLogonName);
					mMailAddresses[pLogonName] = lAddresses;
				}
				return lAddresses;
			}
		}

		private static StringCollectionEx ReadMailAddresses(string pLogonName)
		{
			StringCollectionEx lAddresses = new StringCollectionEx();
			string lFilter = "(&(objectCategory=person)(sAMAccountName=" + EscapeFilterValue(pLogonName) + "))";
			using (DirectorySearcher lSearcher = new DirectorySearcher(lFilter, new[] { cMailProperty, cProxyAddressesProperty }))
			{
				SearchResult lResult = lSearcher.FindOne();
				if (lResult == null)
					return lAddresses;
				foreach (object lMail in lResult.Properties[cMailProperty])
					AddAddress(lAddresses, Convert.ToString(lMail));
				foreach (object lProxy in lResult.Properties[cProxyAddressesProperty])
				{
					string lText = Convert.ToString(lProxy);
					if (lText != null && lText.StartsWith(cSmtpPrefix, StringComparison.OrdinalIgnoreCase))
						AddAddress(lAddresses, lText.Substring(cSmtpPrefix.Length));
				}
			}
			return lAddresses;
		}

		private static void AddAddress(StringCollectionEx pAddresses, string pAddress)
		{
			if (!string.IsNullOrEmpty(pAddress) && !pAddresses.Exists(i => string.Equals(i, pAddress, StringComparison.OrdinalIgnoreCase)))
				pAddresses.Add(pAddress);
		}

		/// <summary>
		/// Escapes the characters that have a meaning in an LDAP filter (RFC 4515).
		/// </summary>
		private static string EscapeFilterValue(string pValue)
		{
			StringBuilder lResult = new StringBuilder(pValue.Length);
			foreach (char lChar in pValue)
			{
				switch (lChar)
				{
					case '\\': lResult.Append(@"\5c"); break;
					case '*': lResult.Append(@"\2a"); break;
					case '(': lResult.Append(@"\28"); break;
					case ')': lResult.Append(@"\29"); break;
					case '\0': lResult.Append(@"\00"); break;
					default: lResult.Append(lChar); break;
				}
			}
			return lResult.ToString();
		}

		#endregion
	}
}
