// Stand-in for the maker's framework, Jam.InvalidArgumentException.
using System;

namespace Jam
{
	/// <summary>
	/// Thrown when an argument has a value the method cannot work with.
	/// </summary>
	public class InvalidArgumentException : ArgumentException
	{
		/// <summary>
		/// An exception with the message <paramref name="pMessage"/>.
		/// </summary>
		public InvalidArgumentException(string pMessage) : base(pMessage)
		{
		}
	}
}
