// Stand-in for LumiSoft.Net.FTP.Client.FTP_ClientException (LumiSoft.Net is not served): an FTP server
// refused a command, or the FTP session failed.
using System;

namespace LumiSoft.Net.FTP.Client
{
	/// <summary>
	/// An FTP command failed. StatusCode is the server's reply code (e.g. 530, 550), 0 when the failure
	/// was not a reply of the server.
	/// </summary>
	public class FTP_ClientException : Exception
	{
		#region Constructor

		public FTP_ClientException(int pStatusCode, string pMessage) : this(pStatusCode, pMessage, null)
		{
		}

		public FTP_ClientException(int pStatusCode, string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
		{
			StatusCode = pStatusCode;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The server's three-digit reply code, or 0.
		/// </summary>
		public int StatusCode { get; private set; }

		#endregion
	}
}
