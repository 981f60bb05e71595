// Stand-in for LumiSoft.Net.FTP.Client.FTP_Client (LumiSoft.Net is not served): the FTP client the FTP size
// sensor calls (connect, optional login, transfer mode, listings, working directory, download). The
// protocol work is done by the served FluentFTP package; its failures come out as FTP_ClientException,
// connection failures as SocketException.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Authentication;
using FluentFTP;
using FluentFTP.Exceptions;
using Jam.Diagnostics.Logging;
using LumiSoft.Net.FTP;

namespace LumiSoft.Net.FTP.Client
{
	/// <summary>
	/// One FTP session: Connect, then (optionally) Authenticate, then the listing and transfer calls.
	/// </summary>
	/// <remarks>
	/// Connect opens the control connection without a login. FluentFTP sends the login inside its connect,
	/// so Authenticate opens the session again with the credential.
	/// </remarks>
	public class FTP_Client : IDisposable
	{
		#region Fields

		private readonly SessionFtpClient mClient = new SessionFtpClient();
		private FTP_TransferMode mTransferMode = FTP_TransferMode.Active;
		private ILog mLog;
		private bool mDisposed;

		/// <summary>
		/// FTP reply code "Not logged in".
		/// </summary>
		private const string NotLoggedIn = "530";

		#endregion

		#region Constructor

		public FTP_Client()
		{
			mClient.Config.DataConnectionType = FtpDataConnectionType.PORT;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Active (PORT) or passive (PASV) data connections. Active by default.
		/// </summary>
		public FTP_TransferMode TransferMode
		{
			get { return mTransferMode; }
			set
			{
				mTransferMode = value;
				mClient.Config.DataConnectionType = value == FTP_TransferMode.Passive ? FtpDataConnectionType.PASV : FtpDataConnectionType.PORT;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Writes the FTP dialogue of this client (commands and replies, passwords hidden) to
		/// <paramref name="pLog"/> at debug level.
		/// </summary>
		public void AddLogger(ILog pLog)
		{
			mLog = pLog;
			mClient.LegacyLogger = pLog == null ? null : (Action<FtpTraceLevel, string>)WriteLog;
		}

		/// <summary>
		/// Opens the control connection to <paramref name="pHost"/>:<paramref name="pPort"/> and reads the
		/// server's greeting. With <paramref name="pSsl"/> the connection is TLS from the first byte
		/// (implicit FTPS). No login is sent; call Authenticate for that.
		/// </summary>
		/// <exception cref="SocketException">The server cannot be reached.</exception>
		/// <exception cref="FTP_ClientException">The server refuses the session.</exception>
		public void Connect(string pHost, int pPort, bool pSsl)
		{
			CheckDisposed();
			if (mClient.IsConnected)
				throw new InvalidOperationException("The client is already connected.");

			mClient.Host = pHost;
			mClient.Port = pPort;
			mClient.Credentials = null;
			mClient.Config.EncryptionMode = pSsl ? FtpEncryptionMode.Implicit : FtpEncryptionMode.None;
			Connecting(() =>
			{
				try
				{
					mClient.Connect();
				}
				catch (FtpCommandException e) when (e.CompletionCode == NotLoggedIn && mClient.IsConnected)
				{
					// The server greeted and now waits for a login: FluentFTP's own steps after its login
					// (such as PWD) are refused until Authenticate is called.
				}
			});
		}

		/// <summary>
		/// Logs in with USER / PASS.
		/// </summary>
		/// <exception cref="FTP_ClientException">The server refuses the login (e.g. 530).</exception>
		public void Authenticate(string pUserName, string pPassword)
		{
			CheckConnected();
			// FluentFTP logs in as part of its connect, so the session is opened again with the
			// credential; a refused login comes out of that connect.
			mClient.Credentials = new NetworkCredential(pUserName, pPassword);
			Connecting(() =>
			{
				mClient.Disconnect();
				mClient.Connect();
			});
		}

		/// <summary>
		/// Lists the current directory.
		/// </summary>
		public FTP_ListItem[] GetList()
		{
			CheckConnected();
			return Run(() => mClient.GetListing().Select(ToListItem).ToArray());
		}

		/// <summary>
		/// Lists the directory <paramref name="pPath"/>; when <paramref name="pPath"/> is a file, the list
		/// holds that file alone. A path that does not exist gives an empty list.
		/// </summary>
		public FTP_ListItem[] GetList(string pPath)
		{
			CheckConnected();
			return Run(() =>
			{
				if (mClient.DirectoryExists(pPath))
					return mClient.GetListing(pPath).Select(ToListItem).ToArray();

				FtpListItem lItem = mClient.GetObjectInfo(pPath, true);
				return lItem == null ? new FTP_ListItem[0] : new[] {ToListItem(lItem)};
			});
		}

		/// <summary>
		/// Downloads the file <paramref name="pPath"/> into <paramref name="pStream"/>, which is left at its end.
		/// </summary>
		public void GetFile(string pPath, Stream pStream)
		{
			CheckConnected();
			if (pStream == null)
				throw new ArgumentNullException("pStream");

			bool lDone = Run(() => mClient.DownloadStream(pStream, pPath));
			if (!lDone)
				throw new FTP_ClientException(LastReplyCode(), "Could not download '" + pPath + "'.");
		}

		/// <summary>
		/// Changes the working directory (CWD).
		/// </summary>
		/// <exception cref="FTP_ClientException">The server refuses (e.g. 550 for a missing or forbidden directory).</exception>
		public void SetCurrentDir(string pPath)
		{
			CheckConnected();
			Run(() => mClient.SetWorkingDirectory(pPath));
		}

		/// <summary>
		/// Returns the working directory (PWD).
		/// </summary>
		public string GetCurrentDir()
		{
			CheckConnected();
			return Run(() => mClient.GetWorkingDirectory());
		}

		/// <summary>
		/// Closes the session (QUIT) and the connection.
		/// </summary>
		public void Dispose()
		{
			if (mDisposed)
				return;
			mDisposed = true;
			try
			{
				if (mClient.IsConnected)
					mClient.Disconnect();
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
		/// Runs a FluentFTP connect: a server that cannot be reached comes out as SocketException
		/// (FluentFTP reports a refused or unanswered connect as a timeout).
		/// </summary>
		private void Connecting(Action pAction)
		{
			try
			{
				Run(pAction);
			}
			catch (FTP_ClientException e) when (e.InnerException is TimeoutException)
			{
				throw new SocketException((int)SocketError.TimedOut);
			}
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
		/// Runs a FluentFTP call and turns its failures into the exceptions FTP_Client callers catch.
		/// </summary>
		private T Run<T>(Func<T> pCall)
		{
			try
			{
				return pCall();
			}
			catch (FtpCommandException e)
			{
				int lCode;
				int.TryParse(e.CompletionCode, out lCode);
				throw new FTP_ClientException(lCode, e.Message, e);
			}
			catch (FtpException e)
			{
				SocketException lSocketError = FindSocketException(e);
				if (lSocketError != null)
					throw lSocketError;
				throw new FTP_ClientException(LastReplyCode(), e.Message, e);
			}
			catch (IOException e)
			{
				SocketException lSocketError = FindSocketException(e);
				if (lSocketError != null)
					throw lSocketError;
				throw new FTP_ClientException(0, e.Message, e);
			}
			catch (TimeoutException e)
			{
				throw new FTP_ClientException(0, e.Message, e);
			}
			catch (AuthenticationException e)
			{
				// The TLS handshake failed (no TLS on that port, or a certificate that is not trusted).
				throw new FTP_ClientException(0, e.Message, e);
			}
			catch (AggregateException e)
			{
				SocketException lSocketError = FindSocketException(e);
				if (lSocketError != null)
					throw lSocketError;
				throw;
			}
		}

		private static SocketException FindSocketException(Exception pException)
		{
			for (Exception lCurrent = pException; lCurrent != null; lCurrent = lCurrent.InnerException)
			{
				SocketException lSocketError = lCurrent as SocketException;
				if (lSocketError != null)
					return lSocketError;
				AggregateException lAggregate = lCurrent as AggregateException;
				if (lAggregate != null)
				{
					SocketException lInner = lAggregate.InnerExceptions.Select(FindSocketException).FirstOrDefault(i => i != null);
					if (lInner != null)
						return lInner;
				}
			}
			return null;
		}

		private int LastReplyCode()
		{
			int lCode;
			return int.TryParse(mClient.LastReply.Code, out lCode) ? lCode : 0;
		}

		private static FTP_ListItem ToListItem(FtpListItem pItem)
		{
			return new FTP_ListItem(pItem.Name, Math.Max(0, pItem.Size), pItem.Modified, pItem.Type == FtpObjectType.Directory);
		}

		private void WriteLog(FtpTraceLevel pLevel, string pMessage)
		{
			ILog lLog = mLog;
			if (lLog == null)
				return;
			if (pLevel == FtpTraceLevel.Error)
				lLog.Warn(pMessage);
			else
				lLog.Debug(pMessage);
		}

		#endregion

		#region SessionFtpClient

		/// <summary>
		/// FluentFTP's client with the login taken out of Connect, so that it is sent by Authenticate
		/// (or not at all).
		/// </summary>
		private sealed class SessionFtpClient : FtpClient
		{
			protected override void Authenticate()
			{
				// Without a credential no login is sent (FTP_Client.Connect); with one (FTP_Client.Authenticate)
				// FluentFTP's login runs.
				if (Credentials != null)
					base.Authenticate();
			}
		}

		#endregion
	}
}
