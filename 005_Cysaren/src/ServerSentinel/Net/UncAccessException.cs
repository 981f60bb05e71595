/*
 * Exception carrying an unsigned Windows error code alongside the usual message and inner
 * exception; the code is written into serialization data under the name LastErrorCode.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
namespace Cysaren.ServerSentinel.Net
{
	[Serializable]
	public class UncAccessException : Exception
	{
		private readonly uint lastErrorCode;
		public uint LastErrorCode => this.lastErrorCode;
		public UncAccessException()
		{
		}
		protected UncAccessException(SerializationInfo pSerializationInfo, StreamingContext pStreamingContext) : base(pSerializationInfo, pStreamingContext)
		{
		}
		public UncAccessException(string pMessage) : base(pMessage)
		{
		}
		public UncAccessException(string pMessage, Exception pException) : base(pMessage, pException)
		{
		}
		/// <summary>
		/// Leaves the message at the base default; only the error code is set.
		/// </summary>
		public UncAccessException(uint pReturncode)
		{
			this.lastErrorCode = pReturncode;
		}
		/// <summary>
		/// Reuses the wrapped exception's message, so pException must not be null.
		/// </summary>
		public UncAccessException(Exception pException, uint pReturnCode) : base(pException.Message, pException)
		{
			this.lastErrorCode = pReturnCode;
		}
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo pInfo, StreamingContext pContext)
		{
			if (pInfo == null)
			{
				throw new ArgumentNullException("info");
			}
			// Base data is written first, then the error code is appended.
			base.GetObjectData(pInfo, pContext);
			pInfo.AddValue("LastErrorCode", this.LastErrorCode);
		}
	}
}
