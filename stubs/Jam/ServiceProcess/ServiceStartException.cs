// Stand-in for the maker's framework, Jam.ServiceProcess.ServiceStartException.
using System;

namespace Jam.ServiceProcess
{
	/// <summary>
	/// Thrown when a service can not start.
	/// </summary>
	[Serializable]
	public class ServiceStartException : Exception
	{
		/// <summary>
		/// Creates the exception with the message <paramref name="pMessage"/>.
		/// </summary>
		public ServiceStartException(string pMessage) : base(pMessage)
		{
		}
	}
}
