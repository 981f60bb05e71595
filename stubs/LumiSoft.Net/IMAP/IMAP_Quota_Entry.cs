// Stand-in for LumiSoft.Net.IMAP.IMAP_Quota_Entry (LumiSoft.Net is not served): one resource of a QUOTA
// response (RFC 2087).
namespace LumiSoft.Net.IMAP
{
	/// <summary>
	/// Usage and limit of one quota resource. STORAGE is counted in units of 1024 octets, MESSAGE in messages.
	/// </summary>
	public class IMAP_Quota_Entry
	{
		#region Constructor

		public IMAP_Quota_Entry(string pResourceName, long pCurrentUsage, long pMaxUsage)
		{
			ResourceName = pResourceName;
			CurrentUsage = pCurrentUsage;
			MaxUsage = pMaxUsage;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The resource: "STORAGE" or "MESSAGE".
		/// </summary>
		public string ResourceName { get; private set; }

		/// <summary>
		/// Current usage.
		/// </summary>
		public long CurrentUsage { get; private set; }

		/// <summary>
		/// The limit.
		/// </summary>
		public long MaxUsage { get; private set; }

		#endregion
	}
}
