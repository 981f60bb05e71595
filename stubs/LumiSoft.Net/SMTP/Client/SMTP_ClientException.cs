// Stand-in for LumiSoft.Net.SMTP.Client.SMTP_ClientException (LumiSoft.Net is not served): an SMTP server
// answered a command with an error reply; the mail action reads the reply code of its first line.
using System;
using System.Linq;
using LumiSoft.Net.SMTP;

namespace LumiSoft.Net.SMTP.Client
{
	/// <summary>
	/// An SMTP server refused a command. ReplyLines holds the lines of its reply, first line first.
	/// </summary>
	public class SMTP_ClientException : Exception
	{
		#region Constructor

		public SMTP_ClientException(SMTP_t_ReplyLine[] pReplyLines) : this(pReplyLines, null)
		{
		}

		public SMTP_ClientException(SMTP_t_ReplyLine[] pReplyLines, Exception pInnerException)
			: base(FormatMessage(pReplyLines), pInnerException)
		{
			if (pReplyLines == null || pReplyLines.Length == 0)
				throw new ArgumentException("An SMTP reply has at least one line.", "pReplyLines");
			ReplyLines = pReplyLines;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The lines of the server's reply; never empty.
		/// </summary>
		public SMTP_t_ReplyLine[] ReplyLines { get; private set; }

		#endregion

		#region Private methods

		private static string FormatMessage(SMTP_t_ReplyLine[] pReplyLines)
		{
			return pReplyLines == null ? string.Empty : string.Join(Environment.NewLine, pReplyLines.Select(i => i.ToString()));
		}

		#endregion
	}
}
