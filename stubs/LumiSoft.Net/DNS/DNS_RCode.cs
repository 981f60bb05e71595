// Stand-in for LumiSoft.Net.DNS.DNS_RCode (LumiSoft.Net is not served): the response codes of a DNS answer
// (RFC 1035, 4.1.1). The member spelling FORMAT_ERRROR is the one the product's resources and stored data use.
namespace LumiSoft.Net.DNS
{
	/// <summary>
	/// Response code (RCODE) of a DNS answer.
	/// </summary>
	public enum DNS_RCode
	{
		/// <summary>No error condition.</summary>
		NO_ERROR = 0,

		/// <summary>The server could not interpret the query.</summary>
		FORMAT_ERRROR = 1,

		/// <summary>The server could not process the query because of a problem with itself.</summary>
		SERVER_FAILURE = 2,

		/// <summary>The domain name in the query does not exist.</summary>
		NAME_ERROR = 3,

		/// <summary>The server does not support the kind of query.</summary>
		NOT_IMPLEMENTED = 4,

		/// <summary>The server refuses the query for policy reasons.</summary>
		REFUSED = 5
	}
}
