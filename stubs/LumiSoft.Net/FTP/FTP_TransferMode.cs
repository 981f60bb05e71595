// Stand-in for LumiSoft.Net.FTP.FTP_TransferMode (LumiSoft.Net is not served): who opens the data connection.
namespace LumiSoft.Net.FTP
{
	/// <summary>
	/// How the data connection of a transfer or listing is opened.
	/// </summary>
	public enum FTP_TransferMode
	{
		/// <summary>The server connects back to the client (PORT).</summary>
		Active,

		/// <summary>The client connects to a port the server opens (PASV).</summary>
		Passive
	}
}
