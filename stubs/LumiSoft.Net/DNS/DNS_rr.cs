// Stand-in for LumiSoft.Net.DNS.DNS_rr and its record classes (LumiSoft.Net is not served): the resource
// records of a DNS answer as the DNS sensor and the MX lookup of the mail action read them. Dns_Client
// fills them from the records DnsClient parses.
using System;
using System.Net;

namespace LumiSoft.Net.DNS
{
	#region DNS_rr

	/// <summary>
	/// One resource record of a DNS answer.
	/// </summary>
	public class DNS_rr
	{
		#region Constructor

		/// <param name="pName">Owner name of the record.</param>
		/// <param name="pRecordType">Record type.</param>
		/// <param name="pTtl">Time to live, in seconds.</param>
		public DNS_rr(string pName, DNS_QType pRecordType, int pTtl)
		{
			Name = pName;
			RecordType = pRecordType;
			TTL = pTtl;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Owner name of the record (without the root dot).
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Record type; a type this enum does not name keeps its number.
		/// </summary>
		public DNS_QType RecordType { get; private set; }

		/// <summary>
		/// Time to live, in seconds.
		/// </summary>
		public int TTL { get; private set; }

		#endregion
	}

	#endregion

	#region Address records

	/// <summary>
	/// A record: an IPv4 address.
	/// </summary>
	public class DNS_rr_A : DNS_rr
	{
		public DNS_rr_A(string pName, IPAddress pIp, int pTtl) : base(pName, DNS_QType.A, pTtl)
		{
			IP = pIp;
		}

		/// <summary>The IPv4 address.</summary>
		public IPAddress IP { get; private set; }
	}

	/// <summary>
	/// AAAA record: an IPv6 address.
	/// </summary>
	public class DNS_rr_AAAA : DNS_rr
	{
		public DNS_rr_AAAA(string pName, IPAddress pIp, int pTtl) : base(pName, DNS_QType.AAAA, pTtl)
		{
			IP = pIp;
		}

		/// <summary>The IPv6 address.</summary>
		public IPAddress IP { get; private set; }
	}

	#endregion

	#region Name records

	/// <summary>
	/// CNAME record: the canonical name of an alias.
	/// </summary>
	public class DNS_rr_CNAME : DNS_rr
	{
		public DNS_rr_CNAME(string pName, string pAlias, int pTtl) : base(pName, DNS_QType.CNAME, pTtl)
		{
			Alias = pAlias;
		}

		/// <summary>The canonical name the owner name points to.</summary>
		public string Alias { get; private set; }
	}

	/// <summary>
	/// NS record: an authoritative name server of the zone.
	/// </summary>
	public class DNS_rr_NS : DNS_rr
	{
		public DNS_rr_NS(string pName, string pNameServer, int pTtl) : base(pName, DNS_QType.NS, pTtl)
		{
			NameServer = pNameServer;
		}

		/// <summary>Host name of the name server.</summary>
		public string NameServer { get; private set; }
	}

	/// <summary>
	/// PTR record: the name an address (or other name) points to.
	/// </summary>
	public class DNS_rr_PTR : DNS_rr
	{
		public DNS_rr_PTR(string pName, string pDomainName, int pTtl) : base(pName, DNS_QType.PTR, pTtl)
		{
			DomainName = pDomainName;
		}

		/// <summary>The domain name pointed to.</summary>
		public string DomainName { get; private set; }
	}

	#endregion

	#region Other records

	/// <summary>
	/// HINFO record: CPU and operating system of a host.
	/// </summary>
	public class DNS_rr_HINFO : DNS_rr
	{
		public DNS_rr_HINFO(string pName, string pCpu, string pOs, int pTtl) : base(pName, DNS_QType.HINFO, pTtl)
		{
			CPU = pCpu;
			OS = pOs;
		}

		/// <summary>CPU type.</summary>
		public string CPU { get; private set; }

		/// <summary>Operating system.</summary>
		public string OS { get; private set; }
	}

	/// <summary>
	/// MX record: a host that accepts mail for the domain.
	/// </summary>
	public class DNS_rr_MX : DNS_rr
	{
		public DNS_rr_MX(string pName, int pPreference, string pHost, int pTtl) : base(pName, DNS_QType.MX, pTtl)
		{
			Preference = pPreference;
			Host = pHost;
		}

		/// <summary>Preference; lower values are tried first.</summary>
		public int Preference { get; private set; }

		/// <summary>Host name of the mail exchanger.</summary>
		public string Host { get; private set; }
	}

	/// <summary>
	/// TXT record: text strings.
	/// </summary>
	public class DNS_rr_TXT : DNS_rr
	{
		public DNS_rr_TXT(string pName, string pText, int pTtl) : base(pName, DNS_QType.TXT, pTtl)
		{
			Text = pText;
		}

		/// <summary>The text; several strings of one record are joined without separator.</summary>
		public string Text { get; private set; }
	}

	/// <summary>
	/// SOA record: the start of a zone of authority.
	/// </summary>
	public class DNS_rr_SOA : DNS_rr
	{
		public DNS_rr_SOA(string pName, string pNameServer, string pAdminEmail, long pSerial, long pRefresh, long pRetry,
		                  long pExpire, long pMinimum, int pTtl) : base(pName, DNS_QType.SOA, pTtl)
		{
			NameServer = pNameServer;
			AdminEmail = pAdminEmail;
			Serial = pSerial;
			Refresh = pRefresh;
			Retry = pRetry;
			Expire = pExpire;
			Minimum = pMinimum;
		}

		/// <summary>Primary name server of the zone (MNAME).</summary>
		public string NameServer { get; private set; }

		/// <summary>Mailbox of the person responsible for the zone (RNAME, written as an e-mail address).</summary>
		public string AdminEmail { get; private set; }

		/// <summary>Version number of the zone.</summary>
		public long Serial { get; private set; }

		/// <summary>Seconds before the zone should be refreshed.</summary>
		public long Refresh { get; private set; }

		/// <summary>Seconds before a failed refresh should be retried.</summary>
		public long Retry { get; private set; }

		/// <summary>Seconds after which the zone is no longer authoritative.</summary>
		public long Expire { get; private set; }

		/// <summary>Minimum TTL (negative-caching TTL) of the zone.</summary>
		public long Minimum { get; private set; }
	}

	/// <summary>
	/// SRV record: the location of a service.
	/// </summary>
	public class DNS_rr_SRV : DNS_rr
	{
		public DNS_rr_SRV(string pName, int pPriority, int pWeight, int pPort, string pTarget, int pTtl)
			: base(pName, DNS_QType.SRV, pTtl)
		{
			Priority = pPriority;
			Weight = pWeight;
			Port = pPort;
			Target = pTarget;
		}

		/// <summary>Priority; lower values are tried first.</summary>
		public int Priority { get; private set; }

		/// <summary>Relative weight among targets of the same priority.</summary>
		public int Weight { get; private set; }

		/// <summary>TCP or UDP port of the service.</summary>
		public int Port { get; private set; }

		/// <summary>Host name of the target.</summary>
		public string Target { get; private set; }
	}

	/// <summary>
	/// NAPTR record: a rewrite rule of the dynamic delegation discovery system (RFC 3403).
	/// </summary>
	public class DNS_rr_NAPTR : DNS_rr
	{
		public DNS_rr_NAPTR(string pName, int pOrder, int pPreference, string pFlags, string pServices, string pRegexp,
		                    string pReplacement, int pTtl) : base(pName, DNS_QType.NAPTR, pTtl)
		{
			Order = pOrder;
			Preference = pPreference;
			Flags = pFlags;
			Services = pServices;
			Regexp = pRegexp;
			Replacement = pReplacement;
		}

		/// <summary>Order in which the records must be processed.</summary>
		public int Order { get; private set; }

		/// <summary>Preference among records of the same order.</summary>
		public int Preference { get; private set; }

		/// <summary>Flags that control the rewriting.</summary>
		public string Flags { get; private set; }

		/// <summary>Service parameters.</summary>
		public string Services { get; private set; }

		/// <summary>Substitution expression.</summary>
		public string Regexp { get; private set; }

		/// <summary>The next name to query.</summary>
		public string Replacement { get; private set; }
	}

	#endregion
}
