// Stand-in for the maker's framework, Jam.Net.Mail.SendMailFailedException.
using System;
using System.Runtime.Serialization;

namespace Jam.Net.Mail
{
	/// <summary>
	/// Thrown when a mail could not be sent.
	/// </summary>
	[Serializable]
	public class SendMailFailedException : Exception
	{
		/// <summary>
		/// Creates the exception with the message <paramref name="pMessage"/>.
		/// </summary>
		public SendMailFailedException(string pMessage) : base(pMessage)
		{
		}

		protected SendMailFailedException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
		{
		}
	}
}
