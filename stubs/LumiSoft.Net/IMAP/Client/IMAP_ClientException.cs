// Stand-in for LumiSoft.Net.IMAP.Client.IMAP_ClientException (LumiSoft.Net is not served): an IMAP server
// refused a command (NO / BAD), or the IMAP session failed.
using System;

namespace LumiSoft.Net.IMAP.Client
{
	/// <summary>
	/// An IMAP command failed.
	/// </summary>
	public class IMAP_ClientException : Exception
	{
		#region Constructor

		public IMAP_ClientException(string pMessage) : base(pMessage)
		{
		}

		public IMAP_ClientException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
		{
		}

		#endregion
	}
}
