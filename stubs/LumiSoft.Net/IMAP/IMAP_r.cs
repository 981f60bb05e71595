// Stand-in for LumiSoft.Net.IMAP.IMAP_r and the untagged responses the IMAP sensor reads (LumiSoft.Net is
// not served): STATUS, LSUB, LIST, QUOTAROOT, QUOTA and FETCH. IMAP_Client builds them from what MailKit
// reports.
using System;

namespace LumiSoft.Net.IMAP
{
	#region Base classes

	/// <summary>
	/// A response of an IMAP server.
	/// </summary>
	public abstract class IMAP_r
	{
	}

	/// <summary>
	/// An untagged ("*") response of an IMAP server.
	/// </summary>
	public abstract class IMAP_r_u : IMAP_r
	{
	}

	#endregion

	#region Folder responses

	/// <summary>
	/// STATUS response: message counts of a folder.
	/// </summary>
	public class IMAP_r_u_Status : IMAP_r_u
	{
		public IMAP_r_u_Status(string pFolderName, int pMessagesCount, int pUnseenCount)
		{
			FolderName = pFolderName;
			MessagesCount = pMessagesCount;
			UnseenCount = pUnseenCount;
		}

		/// <summary>The folder the counts belong to.</summary>
		public string FolderName { get; private set; }

		/// <summary>Number of messages in the folder.</summary>
		public int MessagesCount { get; private set; }

		/// <summary>Number of messages without the \Seen flag.</summary>
		public int UnseenCount { get; private set; }
	}

	/// <summary>
	/// LIST response: one folder of the server.
	/// </summary>
	public class IMAP_r_u_List : IMAP_r_u
	{
		public IMAP_r_u_List(string pFolderName)
		{
			FolderName = pFolderName;
		}

		/// <summary>Full name (path) of the folder.</summary>
		public string FolderName { get; private set; }
	}

	/// <summary>
	/// LSUB response: one subscribed folder.
	/// </summary>
	public class IMAP_r_u_LSub : IMAP_r_u
	{
		public IMAP_r_u_LSub(string pFolderName)
		{
			FolderName = pFolderName;
		}

		/// <summary>Full name (path) of the folder.</summary>
		public string FolderName { get; private set; }
	}

	#endregion

	#region Quota responses (RFC 2087)

	/// <summary>
	/// QUOTAROOT response: the quota roots a folder counts against.
	/// </summary>
	public class IMAP_r_u_QuotaRoot : IMAP_r_u
	{
		public IMAP_r_u_QuotaRoot(string pFolderName, string[] pQuotaRoots)
		{
			FolderName = pFolderName;
			QuotaRoots = pQuotaRoots ?? new string[0];
		}

		/// <summary>The folder asked about.</summary>
		public string FolderName { get; private set; }

		/// <summary>Names of its quota roots; empty when the folder has no quota.</summary>
		public string[] QuotaRoots { get; private set; }
	}

	/// <summary>
	/// QUOTA response: the usage and limits of one quota root.
	/// </summary>
	public class IMAP_r_u_Quota : IMAP_r_u
	{
		public IMAP_r_u_Quota(string pQuotaRootName, IMAP_Quota_Entry[] pEntries)
		{
			QuotaRootName = pQuotaRootName;
			Entries = pEntries ?? new IMAP_Quota_Entry[0];
		}

		/// <summary>Name of the quota root.</summary>
		public string QuotaRootName { get; private set; }

		/// <summary>One entry per limited resource: STORAGE first, then MESSAGE.</summary>
		public IMAP_Quota_Entry[] Entries { get; private set; }
	}

	#endregion

	#region Fetch response

	/// <summary>
	/// FETCH response: the data items fetched for one message; an item not asked for is null.
	/// </summary>
	public class IMAP_r_u_Fetch : IMAP_r_u
	{
		public IMAP_r_u_Fetch(int pSeqNo, IMAP_t_Fetch_r_Rfc822Size pRfc822Size, IMAP_t_Fetch_r_Uid pUid)
		{
			SeqNo = pSeqNo;
			Rfc822Size = pRfc822Size;
			UID = pUid;
		}

		/// <summary>Sequence number of the message in the selected folder (1-based).</summary>
		public int SeqNo { get; private set; }

		/// <summary>RFC822.SIZE item, or null.</summary>
		public IMAP_t_Fetch_r_Rfc822Size Rfc822Size { get; private set; }

		/// <summary>UID item, or null.</summary>
		public IMAP_t_Fetch_r_Uid UID { get; private set; }
	}

	/// <summary>
	/// RFC822.SIZE data item of a FETCH response.
	/// </summary>
	public class IMAP_t_Fetch_r_Rfc822Size
	{
		public IMAP_t_Fetch_r_Rfc822Size(int pSize)
		{
			Size = pSize;
		}

		/// <summary>Size of the message in bytes.</summary>
		public int Size { get; private set; }
	}

	/// <summary>
	/// UID data item of a FETCH response.
	/// </summary>
	public class IMAP_t_Fetch_r_Uid
	{
		public IMAP_t_Fetch_r_Uid(long pUid)
		{
			UID = pUid;
		}

		/// <summary>Unique identifier of the message in its folder.</summary>
		public long UID { get; private set; }
	}

	#endregion
}
