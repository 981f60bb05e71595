// Stand-in for the maker's framework, Jam.Net.Network.
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace Jam.Net
{
	/// <summary>
	/// Questions about hosts of the network.
	/// </summary>
	public static class Network
	{
		#region Local host

		/// <summary>
		/// Returns whether <paramref name="pHost"/> names this computer: "localhost", ".", its name
		/// (also with the domain), a loopback address or an address of one of its interfaces.
		/// An empty name is not local.
		/// </summary>
		public static bool IsLocalHost(string pHost)
		{
			return IsLocalHost(pHost, false);
		}

		/// <summary>
		/// Returns whether <paramref name="pHost"/> names this computer (see <see cref="IsLocalHost(string)"/>);
		/// an empty name counts as this computer when <paramref name="pEmptyIsLocalHost"/> is true.
		/// </summary>
		public static bool IsLocalHost(string pHost, bool pEmptyIsLocalHost)
		{
			if (string.IsNullOrWhiteSpace(pHost))
				return pEmptyIsLocalHost;
			string lHost = pHost.Trim().TrimStart('\\').TrimEnd('.');
			if (lHost == string.Empty || lHost == "." ||
				string.Equals(lHost, "localhost", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(lHost, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				return true;

			IPGlobalProperties lProperties = IPGlobalProperties.GetIPGlobalProperties();
			if (!string.IsNullOrEmpty(lProperties.DomainName) &&
				string.Equals(lHost, lProperties.HostName + "." + lProperties.DomainName, StringComparison.OrdinalIgnoreCase))
				return true;
			if (string.Equals(lHost, lProperties.HostName, StringComparison.OrdinalIgnoreCase))
				return true;

			IPAddress lAddress;
			if (!IPAddress.TryParse(lHost.Trim('[', ']'), out lAddress))
				return false;
			if (IPAddress.IsLoopback(lAddress))
				return true;
			return NetworkInterface.GetAllNetworkInterfaces()
				.SelectMany(i => i.GetIPProperties().UnicastAddresses)
				.Any(a => a.Address.Equals(lAddress));
		}

		/// <summary>
		/// Returns the name of this computer.
		/// </summary>
		public static string GetCurrentHost()
		{
			return Environment.MachineName;
		}

		#endregion

		#region Reachability

		/// <summary>
		/// Returns whether <paramref name="pHost"/> answers a ping within two seconds.
		/// </summary>
		public static bool IsReachable(string pHost)
		{
			if (IsLocalHost(pHost, true))
				return true;
			try
			{
				using (var lPing = new Ping())
					return lPing.Send(pHost, 2000).Status == IPStatus.Success;
			}
			catch (PingException)
			{
				return false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		#endregion
	}
}
