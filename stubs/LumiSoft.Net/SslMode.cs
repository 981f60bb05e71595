// Stand-in for LumiSoft.Net.SslMode (LumiSoft.Net is not served): how a mail or FTP connection is secured.
namespace LumiSoft.Net
{
	/// <summary>
	/// How a client connection is secured.
	/// </summary>
	public enum SslMode
	{
		/// <summary>A plain connection.</summary>
		None,

		/// <summary>TLS from the first byte (implicit SSL, e.g. ports 465, 993, 995).</summary>
		SSL,

		/// <summary>A plain connection upgraded with STARTTLS.</summary>
		TLS
	}
}
