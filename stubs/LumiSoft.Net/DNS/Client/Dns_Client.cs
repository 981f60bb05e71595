// Stand-in for LumiSoft.Net.DNS.Client.Dns_Client (LumiSoft.Net is not served): the DNS client the DNS
// sensor and the direct-delivery MX lookup call. Queries go to the servers in DnsServers through the
// served DnsClient package; its records are handed back as DNS_rr objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using DnsClient;
using DnsClient.Protocol;
using LumiSoft.Net.DNS;

namespace LumiSoft.Net.DNS.Client
{
	/// <summary>
	/// Sends DNS queries. The server list and the cache switch are static and so shared by every
	/// instance; callers set them before querying.
	/// </summary>
	public class Dns_Client : IDisposable
	{
		#region Fields

		private static readonly object sCacheLock = new object();
		private static LookupClient sCachingClient;
		private static string sCachingClientServers;
		private static bool sUseDnsCache = true;

		private bool mDisposed;

		#endregion

		#region Static properties

		/// <summary>
		/// IP addresses of the DNS servers to ask, in order; the next one is asked only when the previous
		/// one does not answer. Null or empty: the name servers this machine is configured with. A server
		/// is asked on port 53, or on the port given after its IPv4 address ("127.0.0.1:12053").
		/// </summary>
		public static string[] DnsServers { get; set; }

		/// <summary>
		/// Whether answers are kept (for their TTL) and reused by later queries. True by default.
		/// </summary>
		public static bool UseDnsCache
		{
			get { return sUseDnsCache; }
			set { sUseDnsCache = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Asks the servers for records of <paramref name="pQueryType"/> for <paramref name="pQueryText"/>.
		/// A PTR query for an IP address asks for its reverse (in-addr.arpa / ip6.arpa) name.
		/// </summary>
		/// <returns>
		/// The answer; when no server answered, a response with ConnectionOk false and SERVER_FAILURE.
		/// Null when the query cannot be sent at all (empty or malformed name).
		/// </returns>
		public DnsServerResponse Query(string pQueryText, DNS_QType pQueryType)
		{
			CheckDisposed();
			if (string.IsNullOrWhiteSpace(pQueryText))
				return null;

			string lName = pQueryText.Trim();
			IPAddress lAddress;
			if (pQueryType == DNS_QType.PTR && IPAddress.TryParse(lName, out lAddress))
				lName = LookupClient.GetReverseQuestion(lAddress).QueryName.Value;

			IDnsQueryResponse lResponse;
			try
			{
				lResponse = GetLookupClient().Query(lName, (QueryType)(int)pQueryType, QueryClass.IN);
			}
			catch (ArgumentException)
			{
				// DnsClient refuses names it cannot encode (e.g. a label longer than 63 characters).
				return null;
			}
			catch (DnsResponseException)
			{
				// No server answered in time, or none sent an answer that could be read.
				return new DnsServerResponse(false, DNS_RCode.SERVER_FAILURE, null);
			}
			catch (SocketException)
			{
				return new DnsServerResponse(false, DNS_RCode.SERVER_FAILURE, null);
			}

			DNS_rr[] lAnswers = lResponse.Answers.Select(ToRecord).ToArray();
			return new DnsServerResponse(true, (DNS_RCode)(int)lResponse.Header.ResponseCode, lAnswers);
		}

		/// <summary>
		/// Returns the MX records of <paramref name="pDomain"/>, lowest preference first. Empty when the
		/// domain has none, does not exist or no server answered.
		/// </summary>
		public DNS_rr_MX[] QueryMXRecords(string pDomain)
		{
			DnsServerResponse lResponse = Query(pDomain, DNS_QType.MX);
			if (lResponse == null || !lResponse.ConnectionOk || lResponse.ResponseCode != DNS_RCode.NO_ERROR)
				return new DNS_rr_MX[0];

			return lResponse.AllAnswers.OfType<DNS_rr_MX>().OrderBy(i => i.Preference).ToArray();
		}

		/// <summary>
		/// Ends the use of this client. The shared cache stays.
		/// </summary>
		public void Dispose()
		{
			mDisposed = true;
		}

		#endregion

		#region Private methods

		private void CheckDisposed()
		{
			if (mDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		/// <summary>
		/// A lookup client on the current server list. With the cache on, one client (and so one cache)
		/// is shared until the server list changes; with it off, every query gets a fresh client.
		/// </summary>
		private static LookupClient GetLookupClient()
		{
			IPEndPoint[] lServers = ParseServers(DnsServers);
			if (!UseDnsCache)
				return new LookupClient(CreateOptions(lServers, false));

			string lKey = string.Join(";", lServers.Select(i => i.ToString()));
			lock (sCacheLock)
			{
				if (sCachingClient == null || sCachingClientServers != lKey)
				{
					sCachingClient = new LookupClient(CreateOptions(lServers, true));
					sCachingClientServers = lKey;
				}
				return sCachingClient;
			}
		}

		private static LookupClientOptions CreateOptions(IPEndPoint[] pServers, bool pUseCache)
		{
			// No servers given: DnsClient resolves the ones this machine is configured with.
			LookupClientOptions lOptions = pServers.Length == 0 ? new LookupClientOptions() : new LookupClientOptions(pServers);
			lOptions.UseCache = pUseCache;
			// The servers are asked in the given order, and the first one that answers decides: an error
			// code or an empty answer is reported as it is, not hidden by asking the next server.
			lOptions.UseRandomNameServer = false;
			lOptions.ContinueOnDnsError = false;
			lOptions.ContinueOnEmptyResponse = false;
			lOptions.ThrowDnsErrors = false;
			return lOptions;
		}

		private static IPEndPoint[] ParseServers(string[] pServers)
		{
			List<IPEndPoint> lResult = new List<IPEndPoint>();
			if (pServers == null)
				return lResult.ToArray();

			foreach (string lServer in pServers)
			{
				// One colon: an IPv4 address with its port (an IPv6 address has at least two colons).
				string lAddressText = (lServer ?? string.Empty).Trim();
				string[] lParts = lAddressText.Split(':');
				int lPort = 53;
				if (lParts.Length == 2 && !int.TryParse(lParts[1], out lPort))
					continue;
				IPAddress lAddress;
				if (IPAddress.TryParse(lParts.Length == 2 ? lParts[0] : lAddressText, out lAddress))
					lResult.Add(new IPEndPoint(lAddress, lPort));
			}
			return lResult.ToArray();
		}

		/// <summary>
		/// Turns a record parsed by DnsClient into the DNS_rr of its type.
		/// </summary>
		private static DNS_rr ToRecord(DnsResourceRecord pRecord)
		{
			string lName = Plain(pRecord.DomainName);
			int lTtl = pRecord.InitialTimeToLive;

			switch (pRecord)
			{
				case ARecord lA:
					return new DNS_rr_A(lName, lA.Address, lTtl);
				case AaaaRecord lAaaa:
					return new DNS_rr_AAAA(lName, lAaaa.Address, lTtl);
				case CNameRecord lCName:
					return new DNS_rr_CNAME(lName, Plain(lCName.CanonicalName), lTtl);
				case NsRecord lNs:
					return new DNS_rr_NS(lName, Plain(lNs.NSDName), lTtl);
				case PtrRecord lPtr:
					return new DNS_rr_PTR(lName, Plain(lPtr.PtrDomainName), lTtl);
				case HInfoRecord lHInfo:
					return new DNS_rr_HINFO(lName, lHInfo.Cpu, lHInfo.OS, lTtl);
				case MxRecord lMx:
					return new DNS_rr_MX(lName, lMx.Preference, Plain(lMx.Exchange), lTtl);
				case TxtRecord lTxt:
					return new DNS_rr_TXT(lName, string.Concat(lTxt.Text), lTtl);
				case SoaRecord lSoa:
					return new DNS_rr_SOA(lName, Plain(lSoa.MName), MailboxToEmail(Plain(lSoa.RName)), lSoa.Serial, lSoa.Refresh,
					                      lSoa.Retry, lSoa.Expire, lSoa.Minimum, lTtl);
				case SrvRecord lSrv:
					return new DNS_rr_SRV(lName, lSrv.Priority, lSrv.Weight, lSrv.Port, Plain(lSrv.Target), lTtl);
				case NAPtrRecord lNaptr:
					return new DNS_rr_NAPTR(lName, lNaptr.Order, lNaptr.Preference, lNaptr.Flags, lNaptr.Services,
					                        lNaptr.RegularExpression, Plain(lNaptr.Replacement), lTtl);
				default:
					return new DNS_rr(lName, (DNS_QType)(int)pRecord.RecordType, lTtl);
			}
		}

		/// <summary>
		/// A domain name without the root dot ("mail.example.com." becomes "mail.example.com").
		/// </summary>
		private static string Plain(DnsString pName)
		{
			if (pName == null)
				return null;
			string lValue = pName.Value;
			return lValue.Length > 1 && lValue.EndsWith(".", StringComparison.Ordinal) ? lValue.Substring(0, lValue.Length - 1) : lValue;
		}

		/// <summary>
		/// Writes an SOA mailbox name as an e-mail address: the first label that is not an escaped dot
		/// is the local part ("hostmaster.example.com" becomes "hostmaster@example.com").
		/// </summary>
		private static string MailboxToEmail(string pMailbox)
		{
			if (string.IsNullOrEmpty(pMailbox))
				return pMailbox;

			for (int i = 0; i < pMailbox.Length; i++)
			{
				if (pMailbox[i] == '\\')
				{
					i++;
					continue;
				}
				if (pMailbox[i] == '.')
					return pMailbox.Substring(0, i).Replace("\\.", ".") + "@" + pMailbox.Substring(i + 1);
			}
			return pMailbox;
		}

		#endregion
	}
}
