// Stand-in for LumiSoft.Net.SMTP.SMTP_t_ReplyLine (LumiSoft.Net is not served): one line of an SMTP
// server reply, as the mail action reads it from SMTP_ClientException.
using System.Globalization;

namespace LumiSoft.Net.SMTP
{
	/// <summary>
	/// One line of an SMTP reply: a three-digit code and its text (RFC 5321, 4.2).
	/// </summary>
	public class SMTP_t_ReplyLine
	{
		#region Constructor

		public SMTP_t_ReplyLine(int pReplyCode, string pText)
		{
			ReplyCode = pReplyCode;
			Text = pText ?? string.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The reply code, e.g. 250 or 535.
		/// </summary>
		public int ReplyCode { get; private set; }

		/// <summary>
		/// The text after the code.
		/// </summary>
		public string Text { get; private set; }

		#endregion

		#region Overrides

		public override string ToString()
		{
			return ReplyCode.ToString(CultureInfo.InvariantCulture) + " " + Text;
		}

		#endregion
	}
}
