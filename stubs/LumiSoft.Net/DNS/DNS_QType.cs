// Stand-in for LumiSoft.Net.DNS.DNS_QType (LumiSoft.Net is not served): the DNS query and record types
// the DNS sensor asks for and reads back. Values are the type numbers of RFC 1035 and its successors.
namespace LumiSoft.Net.DNS
{
	/// <summary>
	/// DNS query type (the TYPE / QTYPE number on the wire).
	/// </summary>
	public enum DNS_QType
	{
		/// <summary>IPv4 address.</summary>
		A = 1,

		/// <summary>Authoritative name server.</summary>
		NS = 2,

		/// <summary>Canonical name of an alias.</summary>
		CNAME = 5,

		/// <summary>Start of a zone of authority.</summary>
		SOA = 6,

		/// <summary>Domain name pointer (reverse lookup).</summary>
		PTR = 12,

		/// <summary>Host information.</summary>
		HINFO = 13,

		/// <summary>Mail exchange.</summary>
		MX = 15,

		/// <summary>Text strings.</summary>
		TXT = 16,

		/// <summary>IPv6 address.</summary>
		AAAA = 28,

		/// <summary>Service location.</summary>
		SRV = 33,

		/// <summary>Naming authority pointer.</summary>
		NAPTR = 35,

		/// <summary>All records the server has for the name.</summary>
		ANY = 255
	}
}
