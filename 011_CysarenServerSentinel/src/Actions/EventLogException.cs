/*
 * Declares a serializable exception type whose four constructors only forward to the matching
 * Exception constructors, adding no state beyond a distinct type to catch.
 */
using System;


namespace Cysaren.ServerSentinel.Actions
	{
	[Serializable]
	public class EventLogException : Exception
		{
		public EventLogException()
			{
			
			}

		public EventLogException(string pMessage) : base(pMessage)
			{
			
			}

		public EventLogException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
			{
			
			}

		/// <summary>
		/// Rebuilds an instance from serialized data during deserialization.
		/// </summary>
		protected EventLogException(System.Runtime.Serialization.SerializationInfo pSerializationInfo, System.Runtime.Serialization.StreamingContext pStreamingContext) : base(pSerializationInfo, pStreamingContext)
			{
			
			}
		}
	}
