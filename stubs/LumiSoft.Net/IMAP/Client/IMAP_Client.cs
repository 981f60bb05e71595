// Stand-in for LumiSoft.Net.IMAP.Client.IMAP_Client (LumiSoft.Net is not served): the IMAP client the IMAP
// sensor calls (connect, STARTTLS, login, folder status and lists, EXAMINE, FETCH, quota roots). The
// protocol work is done by the served MailKit package; refused commands come out as IMAP_ClientException,
// network and TLS failures as MailKit and the framework raise them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LumiSoft.Net.IMAP;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;

namespace LumiSoft.Net.IMAP.Client
{
	/// <summary>
	/// One IMAP session: Connect, optionally StartTls, Login, then the folder calls.
	/// </summary>
	public class IMAP_Client : IDisposable
	{
		#region Fields

		private readonly ImapClient mClient = new ImapClient();
		private string mHost;
		private int mPort;
		private IMailFolder mSelectedFolder;
		private bool mDisposed;

		#endregion

		#region Public methods

		/// <summary>
		/// Connects to <paramref name="pHost"/>:<paramref name="pPort"/> and reads the greeting. With
		/// <paramref name="pSsl"/> the connection is TLS from the first byte (implicit SSL, e.g. port 993).
		/// </summary>
		public void Connect(string pHost, int pPort, bool pSsl)
		{
			CheckDisposed();
			if (mClient.IsConnected)
				throw new InvalidOperationException("The client is already connected.");

			mHost = pHost;
			mPort = pPort;
			Run(() => mClient.Connect(pHost, pPort, pSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None));
		}

		/// <summary>
		/// Switches the plain connection to TLS (STARTTLS), before Login.
		/// </summary>
		/// <remarks>
		/// MailKit sends STARTTLS only while connecting, so the session is opened again with it.
		/// </remarks>
		/// <exception cref="IMAP_ClientException">The server does not offer STARTTLS.</exception>
		public void StartTls()
		{
			CheckConnected();
			if (mClient.IsSecure)
				throw new InvalidOperationException("The connection is already secured.");
			if (mClient.IsAuthenticated)
				throw new InvalidOperationException("STARTTLS must come before the login.");

			Run(() =>
			{
				mClient.Disconnect(true);
				mClient.Connect(mHost, mPort, SecureSocketOptions.StartTls);
			});
		}

		/// <summary>
		/// Logs in.
		/// </summary>
		/// <exception cref="IMAP_ClientException">The server refuses the login.</exception>
		public void Login(string pUserName, string pPassword)
		{
			CheckConnected();
			Run(() => mClient.Authenticate(pUserName, pPassword));
		}

		/// <summary>
		/// STATUS of <paramref name="pFolder"/>: its message count and unseen count (one response).
		/// </summary>
		public IMAP_r_u_Status[] FolderStatus(string pFolder)
		{
			CheckConnected();
			return Run(() =>
			{
				IMailFolder lFolder = mClient.GetFolder(pFolder);
				lFolder.Status(StatusItems.Count | StatusItems.Unread);
				return new[] {new IMAP_r_u_Status(lFolder.FullName, lFolder.Count, lFolder.Unread)};
			});
		}

		/// <summary>
		/// Selects <paramref name="pFolder"/> read-only (EXAMINE) for the following Fetch calls.
		/// </summary>
		public void ExamineFolder(string pFolder)
		{
			CheckConnected();
			Run(() =>
			{
				IMailFolder lFolder = mClient.GetFolder(pFolder);
				lFolder.Open(FolderAccess.ReadOnly);
				mSelectedFolder = lFolder;
			});
		}

		/// <summary>
		/// Fetches <paramref name="pItems"/> of the messages in <paramref name="pSeqSet"/> of the selected
		/// folder and hands one IMAP_r_u_Fetch per message to <paramref name="pCallback"/>.
		/// </summary>
		/// <param name="pUid">True: the set holds UIDs; false: message sequence numbers.</param>
		public void Fetch(bool pUid, IMAP_t_SeqSet pSeqSet, IMAP_t_Fetch_i[] pItems, EventHandler<EventArgs<IMAP_r_u>> pCallback)
		{
			CheckConnected();
			if (pSeqSet == null)
				throw new ArgumentNullException("pSeqSet");
			if (pItems == null || pItems.Length == 0)
				throw new ArgumentException("At least one fetch item is needed.", "pItems");
			if (mSelectedFolder == null || !mSelectedFolder.IsOpen)
				throw new InvalidOperationException("No folder is selected.");

			bool lSize = pItems.OfType<IMAP_t_Fetch_i_Rfc822Size>().Any();
			bool lUidItem = pItems.OfType<IMAP_t_Fetch_i_Uid>().Any();
			MessageSummaryItems lSummaryItems = MessageSummaryItems.UniqueId;
			if (lSize)
				lSummaryItems |= MessageSummaryItems.Size;
			FetchRequest lRequest = new FetchRequest(lSummaryItems);

			IList<IMessageSummary> lSummaries = Run(() =>
			{
				List<IMessageSummary> lResult = new List<IMessageSummary>();
				foreach (KeyValuePair<long, long> lRange in pSeqSet.Ranges)
				{
					if (pUid)
					{
						UniqueId lFirst = new UniqueId((uint)Math.Min(lRange.Key, uint.MaxValue));
						UniqueId lLast = lRange.Value == IMAP_t_SeqSet.Largest ? UniqueId.MaxValue : new UniqueId((uint)Math.Min(lRange.Value, uint.MaxValue));
						lResult.AddRange(mSelectedFolder.Fetch(new UniqueIdRange(lFirst, lLast), lRequest));
					}
					else
					{
						// MailKit counts messages from 0; -1 is the last one.
						if (mSelectedFolder.Count == 0 || lRange.Key > mSelectedFolder.Count)
							continue;
						int lFirst = (int)lRange.Key - 1;
						int lLast = lRange.Value >= mSelectedFolder.Count ? -1 : (int)lRange.Value - 1;
						lResult.AddRange(mSelectedFolder.Fetch(lFirst, lLast, lRequest));
					}
				}
				return lResult;
			});

			if (pCallback == null)
				return;
			foreach (IMessageSummary lSummary in lSummaries)
			{
				IMAP_t_Fetch_r_Rfc822Size lSizeValue = lSize && lSummary.Size.HasValue ? new IMAP_t_Fetch_r_Rfc822Size((int)lSummary.Size.Value) : null;
				IMAP_t_Fetch_r_Uid lUidValue = lUidItem ? new IMAP_t_Fetch_r_Uid(lSummary.UniqueId.Id) : null;
				pCallback(this, new EventArgs<IMAP_r_u>(new IMAP_r_u_Fetch(lSummary.Index + 1, lSizeValue, lUidValue)));
			}
		}

		/// <summary>
		/// LSUB: the subscribed folders whose names match <paramref name="pFilter"/> (an IMAP list pattern
		/// where "*" matches anything and "%" anything up to the hierarchy delimiter; null: all).
		/// </summary>
		public IMAP_r_u_LSub[] GetSubscribedFolders(string pFilter)
		{
			CheckConnected();
			return Run(() => ListFolders(pFilter, true).Select(i => new IMAP_r_u_LSub(i)).ToArray());
		}

		/// <summary>
		/// LIST: the folders whose names match <paramref name="pFilter"/> (as for GetSubscribedFolders; null: all).
		/// </summary>
		public IMAP_r_u_List[] GetFolders(string pFilter)
		{
			CheckConnected();
			return Run(() => ListFolders(pFilter, false).Select(i => new IMAP_r_u_List(i)).ToArray());
		}

		/// <summary>
		/// GETQUOTAROOT of <paramref name="pFolder"/>: a QUOTAROOT response, followed by a QUOTA response
		/// when the folder has a quota with limits.
		/// </summary>
		/// <exception cref="IMAP_ClientException">The server has no quota support (RFC 2087) or refuses.</exception>
		public IMAP_r[] GetFolderQuotaRoots(string pFolder)
		{
			CheckConnected();
			return Run(() =>
			{
				if ((mClient.Capabilities & ImapCapabilities.Quota) == 0)
					throw new IMAP_ClientException("The server does not support quotas (RFC 2087).");

				IMailFolder lFolder = mClient.GetFolder(pFolder);
				FolderQuota lQuota = lFolder.GetQuota();
				List<IMAP_r> lResult = new List<IMAP_r>();
				if (lQuota == null || lQuota.QuotaRoot == null)
				{
					lResult.Add(new IMAP_r_u_QuotaRoot(lFolder.FullName, new string[0]));
					return lResult.ToArray();
				}

				string lRoot = lQuota.QuotaRoot.FullName;
				lResult.Add(new IMAP_r_u_QuotaRoot(lFolder.FullName, new[] {lRoot}));

				List<IMAP_Quota_Entry> lEntries = new List<IMAP_Quota_Entry>();
				if (lQuota.StorageLimit.HasValue)
					lEntries.Add(new IMAP_Quota_Entry("STORAGE", lQuota.CurrentStorageSize ?? 0, lQuota.StorageLimit.Value));
				if (lQuota.MessageLimit.HasValue)
					lEntries.Add(new IMAP_Quota_Entry("MESSAGE", lQuota.CurrentMessageCount ?? 0, lQuota.MessageLimit.Value));
				if (lEntries.Count > 0)
					lResult.Add(new IMAP_r_u_Quota(lRoot, lEntries.ToArray()));
				return lResult.ToArray();
			});
		}

		/// <summary>
		/// Logs out and closes the connection.
		/// </summary>
		public void Dispose()
		{
			if (mDisposed)
				return;
			mDisposed = true;
			try
			{
				if (mClient.IsConnected)
					mClient.Disconnect(true);
			}
			catch (Exception)
			{
				// The connection is going away anyway.
			}
			mClient.Dispose();
		}

		#endregion

		#region Private methods

		private void CheckDisposed()
		{
			if (mDisposed)
				throw new ObjectDisposedException(GetType().Name);
		}

		private void CheckConnected()
		{
			CheckDisposed();
			if (!mClient.IsConnected)
				throw new InvalidOperationException("The client is not connected.");
		}

		/// <summary>
		/// Full names of the folders (all, or the subscribed ones) of every namespace the server has,
		/// matching the list pattern <paramref name="pFilter"/>.
		/// </summary>
		private IEnumerable<string> ListFolders(string pFilter, bool pSubscribedOnly)
		{
			IEnumerable<FolderNamespace> lNamespaces = mClient.PersonalNamespaces.Concat(mClient.SharedNamespaces).Concat(mClient.OtherNamespaces);
			List<string> lResult = new List<string>();
			foreach (FolderNamespace lNamespace in lNamespaces)
			{
				foreach (IMailFolder lFolder in mClient.GetFolders(lNamespace, pSubscribedOnly))
				{
					if (!lResult.Contains(lFolder.FullName) && Matches(pFilter, lFolder.FullName, lFolder.DirectorySeparator))
						lResult.Add(lFolder.FullName);
				}
			}
			return lResult;
		}

		/// <summary>
		/// Whether <paramref name="pName"/> matches the list pattern <paramref name="pFilter"/> (RFC 3501, 6.3.8).
		/// </summary>
		private static bool Matches(string pFilter, string pName, char pDelimiter)
		{
			if (string.IsNullOrEmpty(pFilter) || pFilter == "*")
				return true;

			string lNotDelimiter = pDelimiter == '\0' ? ".*" : "[^" + Regex.Escape(pDelimiter.ToString()) + "]*";
			string lPattern = "^" + Regex.Escape(pFilter).Replace("\\*", ".*").Replace("%", lNotDelimiter) + "$";
			// INBOX is matched without regard to case; other names as they are.
			RegexOptions lOptions = pName.Equals("INBOX", StringComparison.OrdinalIgnoreCase) ? RegexOptions.IgnoreCase : RegexOptions.None;
			return Regex.IsMatch(pName, lPattern, lOptions);
		}

		private void Run(Action pAction)
		{
			Run(() =>
			{
				pAction();
				return true;
			});
		}

		/// <summary>
		/// Runs a MailKit call and turns a refused command into IMAP_ClientException.
		/// </summary>
		private static T Run<T>(Func<T> pCall)
		{
			try
			{
				return pCall();
			}
			catch (ImapCommandException e)
			{
				throw new IMAP_ClientException(e.Message, e);
			}
			catch (ImapProtocolException e)
			{
				throw new IMAP_ClientException(e.Message, e);
			}
			catch (AuthenticationException e)
			{
				throw new IMAP_ClientException(e.Message, e);
			}
			catch (FolderNotFoundException e)
			{
				throw new IMAP_ClientException(e.Message, e);
			}
			catch (ServiceNotAuthenticatedException e)
			{
				throw new IMAP_ClientException(e.Message, e);
			}
			catch (NotSupportedException e)
			{
				// e.g. STARTTLS asked of a server that does not offer it.
				throw new IMAP_ClientException(e.Message, e);
			}
		}

		#endregion
	}
}
