// Stand-in for the maker's framework, Jam.Net.Mail.Constants: names of the marker headers a sent mail
// may carry. Each name is kept with the colon that ends a header name in a mail; callers strip it.
namespace Jam.Net.Mail
{
	/// <summary>
	/// Mail header names.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// The header that asks the receiving systems not to back the mail up.
		/// </summary>
		public const string EmailHeaderBackup = "X-NoBackup:";

		/// <summary>
		/// The header that asks the receiving systems not to process the mail further.
		/// </summary>
		public const string EmailHeaderProcess = "X-NoProcess:";
	}
}
