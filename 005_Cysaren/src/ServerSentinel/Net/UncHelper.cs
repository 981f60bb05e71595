/*
 * Turns a local path on a host into a UNC path by finding the first listed share of that host
 * whose local folder contains it. On no match or any exception it returns the input unchanged.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.Security;

namespace Cysaren.ServerSentinel.Net
{
	public static class UncHelper
	{
		public static string GetUniversalPath(string pPath, string pHost)
		{
			string rest, vpath;

			string res = pPath; /* We might return what we got */
			try {
				List<ShareInfo> lstShares = NetShares.EnumNetShares(pHost);
				foreach (ShareInfo shi in lstShares)
				{
					// A match needs the share folder as a case-insensitive prefix ending at a
					// separator: share C:\Data matches C:\Data\x but not C:\Database.
					if (shi.Path.Length > 0) {
						if (pPath.StartsWith(shi.Path, StringComparison.OrdinalIgnoreCase)
							&& (pPath.Length == shi.Path.Length
								|| shi.Path[shi.Path.Length - 1] == '\\'
								|| pPath[shi.Path.Length] == '\\')) {
							rest = pPath.Substring(shi.Path.Length);
							vpath = BuildPath(@"\\" + pHost, shi.ShareName, rest);
							return vpath;
						}
					}
				}
			} catch { /* Just ignore; we'll return what we got */ }
			return res;
		}

		public static string BuildPath(string pHost, string pShareName, string pPathRemainder)
		{
			var sb = new System.Text.StringBuilder();
			sb.Append(pHost);
			// Host and share name must be non-empty, or the last-character check throws; a
			// separator is added only when one is missing.
			if (pHost[pHost.Length-1] != '\\')
				sb.Append('\\');
			sb.Append(pShareName);
			if (pShareName[pShareName.Length-1] != '\\')
				sb.Append('\\');
			sb.Append(pPathRemainder);
			return sb.ToString();
		}
	}
}
