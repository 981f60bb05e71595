using System;
using System.Runtime.Serialization;

namespace Briderix.Snmp
{
	/// <summary>
	/// Raised (or recorded on a decoded value) when received data cannot be decoded as an SNMP message.
	/// </summary>
	[Serializable]
	public class DecodingException : Exception
	{
		/// <summary>The reason for the exception.</summary>
		public readonly ErrorCode ErrorCode;

		/// <summary>The data that was being decoded.</summary>
		public readonly byte[] Buffer;

		/// <summary>The position in <see cref="Buffer"/> where decoding failed.</summary>
		public readonly int Index;

		/// <summary>The sender of the data, if known.</summary>
		public readonly System.Net.IPEndPoint RemoteEndPoint;

		/// <summary>The request (or SNMPv3 message) id of the message, if known.</summary>
		public readonly int RequestId;

		/// <summary>The SNMPv3 user name of the message, if known.</summary>
		public readonly string UserName;

		/// <summary>
		/// Creates an exception with a default message for <paramref name="errorCode"/>.
		/// </summary>
		public DecodingException(ErrorCode errorCode, byte[] buffer, int index, System.Net.IPEndPoint remoteEndPoint)
			: this(errorCode, DefaultMessage(errorCode), null, buffer, index, remoteEndPoint, 0, null)
		{
		}

		/// <summary>
		/// Creates an exception with a message and the exception that caused it.
		/// </summary>
		public DecodingException(ErrorCode errorCode, string message, Exception innerException, byte[] buffer, int index, System.Net.IPEndPoint remoteEndPoint, int requestId)
			: this(errorCode, message, innerException, buffer, index, remoteEndPoint, requestId, null)
		{
		}

		/// <summary>
		/// Creates an exception for an SNMPv3 message, naming its user.
		/// </summary>
		public DecodingException(ErrorCode errorCode, string message, byte[] buffer, int index, System.Net.IPEndPoint remoteEndPoint, int requestId, string userName)
			: this(errorCode, message, null, buffer, index, remoteEndPoint, requestId, userName)
		{
		}

		/// <summary>
		/// Creates an exception for an SNMPv3 message, naming its user and the exception that caused it.
		/// </summary>
		public DecodingException(ErrorCode errorCode, string message, Exception innerException, byte[] buffer, int index, System.Net.IPEndPoint remoteEndPoint, int requestId, string userName)
			: base(message, innerException)
		{
			this.ErrorCode = errorCode;
			this.Buffer = buffer;
			this.Index = index;
			this.RemoteEndPoint = remoteEndPoint;
			this.RequestId = requestId;
			this.UserName = userName;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		protected DecodingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			this.ErrorCode = (ErrorCode)info.GetInt32("ErrorCode");
			this.Index = info.GetInt32("Index");
			this.RequestId = info.GetInt32("RequestId");
			this.UserName = info.GetString("UserName");
			this.Buffer = (byte[])info.GetValue("Buffer", typeof(byte[]));
		}

		/// <summary>
		/// Stores the decoding details with the exception.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ErrorCode", (int)this.ErrorCode);
			info.AddValue("Index", this.Index);
			info.AddValue("RequestId", this.RequestId);
			info.AddValue("UserName", this.UserName);
			info.AddValue("Buffer", this.Buffer, typeof(byte[]));
		}

		private static string DefaultMessage(ErrorCode errorCode)
		{
			switch (errorCode)
			{
				case ErrorCode.InvalidLength:
					return "The encoded length is invalid.";
				case ErrorCode.InvalidIdEncoding:
					return "The object identifier is not encoded properly.";
				case ErrorCode.InvalidSecurityFlag:
					return "The message contains an invalid set of security flags.";
				case ErrorCode.DecryptionFailed:
					return "The scoped PDU could not be decrypted.";
				case ErrorCode.InvalidTag:
					return "An unknown or unexpected tag was found.";
				default:
					return "The data is not a valid SNMP message.";
			}
		}
	}
}
