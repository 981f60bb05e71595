using System;
using System.Text;
using Jam.Diagnostics.Logging;
using MailKit;

namespace Cysaren.ServerSentinel.Net.Mail
{
	/// <summary>
	/// A logger that knows how to log the protocol messages from a <see cref="ImapClient"/> and <see cref="SmtpClient"/>.
	/// </summary>
	public sealed class MailKitLogger : IProtocolLogger
	{
		private const string CLIENT_CONTEXT = "[C]: ";
		private const string SERVER_CONTEXT = "[S]: ";

		private readonly ILog mLogger;

		private string mClientMsg;
		private string mServerMsg;
		private string mContext;
		private bool mSkipped;

		/// <summary>
		/// Initializes an instance of <seealso cref="MailKitLogger"/>.
		/// </summary>
		public MailKitLogger (ILog pLogger)
		{
			mLogger = pLogger ;
		}

		/// <summary>
		/// Set by MailKit while authenticating, so that secrets can be told apart in the logged
		/// commands.
		/// </summary>
		public IAuthenticationSecretDetector AuthenticationSecretDetector { get; set; }

		/// <summary>
		/// Releases unmanaged resources allocated.
		/// </summary>
		public void Dispose ()
		{
			GC.SuppressFinalize(this);
		}

		private void CreateLogEntry (string pContext, ref string pClientMessage, ref string pServerMessage, 
		                             ref bool pSkipped, byte[] pBuffer, int pOffset, int pCount)
		{
			// Bytes are collected up to each newline; a trailing partial line stays in the ref
			// message and is completed by the next call.
			var endOfBuffer = pOffset + pCount;
			var i = pOffset;

			while (i < endOfBuffer)
			{
				var start = i;

				while ((i < endOfBuffer) && (pBuffer[i] != (byte) '\n'))
					i++;

				if (pClientMessage == null)
					pClientMessage = pContext;

				if (i >= endOfBuffer)
				{
					pClientMessage += Encoding.ASCII.GetString(pBuffer, start, i - start);
					break;
				}

				i++;
				pClientMessage += Encoding.ASCII.GetString(pBuffer, start, i - start);

				// While skipping, a completed line is logged only as a placeholder, hiding its
				// content.
				if (pSkipped)
				{
					mLogger.Debug(pContext + "EMPTY MESSAGE");
				} 
				else
				{
					mLogger.Debug(pClientMessage.Trim());
				}

				// Lines like the NOOP keep-alive or tag 19 turn on skipping for the lines that
				// follow; DONE, or LIST after an empty context line, turns it off.
				if (pClientMessage.Equals(pContext +"15 NOOP\r\n", StringComparison.Ordinal))
				{
					pSkipped = true;
				}
				else if (pClientMessage.StartsWith (pContext + "19 ", StringComparison.Ordinal))
				{
					pSkipped = true;
				}
				else if (pClientMessage.Equals(pContext + @"17 LIST """" *", StringComparison.Ordinal))
				{
					if (String.Equals(pServerMessage, pContext, StringComparison.Ordinal))
					{
						pSkipped = false;
					}
				}		
				else if (pClientMessage.Equals(pContext +"11 DONE\r\n"))
				{
					pSkipped = false;
				}
				
				// The completed line is kept as the previous message for the next comparison, and
				// the buffer is reset to start a new line.
				pServerMessage = pClientMessage;
				pClientMessage = null;
			}
		}

		/// <summary>
		/// Logs information about an attempted connection to the specified URI and port.
		/// </summary>
		public void LogConnect (Uri pUri)
		{
			mLogger.DebugFormat("LogConnect: {0}", pUri);
		}

		/// <summary>
		/// Logs the sending of a sequence of bytes.
		/// </summary>
		public void LogClient (byte[] pBuffer, int pOffset, int pCount)
		{
			validate (pBuffer, pOffset, pCount);

			CreateLogEntry(CLIENT_CONTEXT, ref mClientMsg, ref mServerMsg, ref mSkipped, pBuffer, pOffset, pCount);
		}

		/// <summary>
		/// Logs the receiving of a sequence of bytes.
		/// </summary>
		public void LogServer (byte[] pBuffer, int pOffset, int pCount)
		{
			validate (pBuffer, pOffset, pCount);

			// Server traffic uses fresh local skip and previous-message state on each call, so
			// only its partial line in mContext carries over and skipping never applies to it.
			bool skipped = false;
			string serverMessage = null;
			CreateLogEntry(SERVER_CONTEXT, ref mContext, ref serverMessage, ref skipped, pBuffer, pOffset, pCount);
		}

		private static void validate(byte[] pBuffer, int pOffset, int pCount)
		{
			if (pBuffer == null) { throw new ArgumentNullException("buffer"); }
			if (pOffset < 0 || pOffset > pBuffer.Length) { throw new ArgumentOutOfRangeException("offset"); }
			if (pCount < 0 || pCount > (pBuffer.Length - pOffset)) { throw new ArgumentOutOfRangeException("count"); }
		}
	}
}
