// Stand-in for the maker's framework, Jam.ServiceModel.ImpersonationException.
using System;
using System.Runtime.Serialization;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Thrown when a process can not be started under another account.
	/// </summary>
	[Serializable]
	public class ImpersonationException : Exception
	{
		public ImpersonationException(string pMessage, Exception pInnerException) : base(pMessage, pInnerException)
		{
		}

		protected ImpersonationException(SerializationInfo pInfo, StreamingContext pContext) : base(pInfo, pContext)
		{
		}
	}
}
