// Stand-in for LumiSoft.Net.DNS.Client.DnsServerResponse (LumiSoft.Net is not served): the outcome of one
// DNS query as the DNS sensor records it: whether a server answered, its response code and its answers.
using LumiSoft.Net.DNS;

namespace LumiSoft.Net.DNS.Client
{
	/// <summary>
	/// The answer of a DNS server to one query.
	/// </summary>
	public class DnsServerResponse
	{
		#region Constructor

		/// <param name="pConnectionOk">Whether any of the servers answered.</param>
		/// <param name="pResponseCode">Response code of the answer.</param>
		/// <param name="pAnswers">Records of the answer section, in the order received.</param>
		public DnsServerResponse(bool pConnectionOk, DNS_RCode pResponseCode, DNS_rr[] pAnswers)
		{
			ConnectionOk = pConnectionOk;
			ResponseCode = pResponseCode;
			AllAnswers = pAnswers ?? new DNS_rr[0];
		}

		#endregion

		#region Properties

		/// <summary>
		/// True when a server answered; false when none could be reached or none answered in time.
		/// </summary>
		public bool ConnectionOk { get; private set; }

		/// <summary>
		/// Response code of the answer (SERVER_FAILURE when no server answered).
		/// </summary>
		public DNS_RCode ResponseCode { get; private set; }

		/// <summary>
		/// Records of the answer section; never null.
		/// </summary>
		public DNS_rr[] AllAnswers { get; private set; }

		#endregion
	}
}
