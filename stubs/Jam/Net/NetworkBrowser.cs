// Stand-in for the maker's framework, Jam.Net.NetworkBrowser. Windows lists the computers of the
// network neighbourhood; here the nearest thing is the computers this machine knows by name: itself
// and the host names of /etc/hosts (the hosts file of the system).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Jam.Net
{
	/// <summary>
	/// The computers of the network.
	/// </summary>
	public static class NetworkBrowser
	{
		private static readonly List<string> cNetworkComputers = new List<string>();

		/// <summary>
		/// The computer names found by the last <see cref="EnumerateNetworkComputers"/>.
		/// </summary>
		public static List<string> NetworkComputers
		{
			get { return cNetworkComputers; }
		}

		/// <summary>
		/// Fills <see cref="NetworkComputers"/> with the computers of the domain <paramref name="pDomain"/>
		/// (null: all): this computer and the named hosts of the hosts file, without loopback names.
		/// </summary>
		public static void EnumerateNetworkComputers(string pDomain)
		{
			var lNames = new SortedSet<string>(StringComparer.OrdinalIgnoreCase) { Environment.MachineName };
			string lHostsFile = Environment.OSVersion.Platform == PlatformID.Win32NT
				? Path.Combine(Environment.SystemDirectory, "drivers", "etc", "hosts")
				: "/etc/hosts";
			if (File.Exists(lHostsFile))
			{
				foreach (string lLine in File.ReadAllLines(lHostsFile))
				{
					string lText = lLine.Split('#')[0].Trim();
					string[] lParts = lText.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string lName in lParts.Skip(1))
					{
						if (lName.StartsWith("localhost", StringComparison.OrdinalIgnoreCase) || lName.StartsWith("ip6-", StringComparison.OrdinalIgnoreCase))
							continue;
						if (pDomain == null || lName.EndsWith("." + pDomain, StringComparison.OrdinalIgnoreCase))
							lNames.Add(lName);
					}
				}
			}
			lock (cNetworkComputers)
			{
				cNetworkComputers.Clear();
				cNetworkComputers.AddRange(lNames);
			}
		}
	}
}
