// Stand-in for LumiSoft.Net.IO.MemoryStreamEx (LumiSoft.Net is not served): the in-memory stream the
// FTP size sensor downloads a file into.
using System.IO;

namespace LumiSoft.Net.IO
{
	/// <summary>
	/// A growable in-memory stream.
	/// </summary>
	public class MemoryStreamEx : MemoryStream
	{
		#region Constructor

		/// <param name="pCapacity">Initial size of the buffer, in bytes; it grows as needed.</param>
		public MemoryStreamEx(int pCapacity) : base(pCapacity)
		{
		}

		#endregion
	}
}
