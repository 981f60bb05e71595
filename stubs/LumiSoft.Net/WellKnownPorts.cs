// Stand-in for LumiSoft.Net.WellKnownPorts (LumiSoft.Net is not served): the standard mail ports the sensors default to.
namespace LumiSoft.Net
{
	/// <summary>
	/// Standard TCP ports of the mail protocols (IANA assignments).
	/// </summary>
	public static class WellKnownPorts
	{
		#region Constants

		/// <summary>SMTP.</summary>
		public const int SMTP = 25;

		/// <summary>SMTP over implicit SSL.</summary>
		public const int SMTP_SSL = 465;

		/// <summary>POP3 over implicit SSL.</summary>
		public const int POP3_SSL = 995;

		/// <summary>IMAP4 over implicit SSL.</summary>
		public const int IMAP4_SSL = 993;

		#endregion
	}
}
