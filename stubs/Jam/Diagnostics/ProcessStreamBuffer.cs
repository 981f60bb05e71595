// Stand-in for the maker's framework: the buffered stream of a Jam.Diagnostics.ProcessEx.
using System.IO;
using System.Text;
using System.Threading;

namespace Jam.Diagnostics
{
	/// <summary>
	/// The text a process writes to one of its streams, read in the background.
	/// </summary>
	public sealed class ProcessStreamBuffer
	{
		private readonly StringBuilder mText = new StringBuilder();
		private Thread mReader;

		internal void StartReading(StreamReader pReader)
		{
			mReader = new Thread(() =>
			{
				var lBuffer = new char[4096];
				int lCount;
				while ((lCount = pReader.Read(lBuffer, 0, lBuffer.Length)) > 0)
					lock (mText)
						mText.Append(lBuffer, 0, lCount);
			}) { IsBackground = true, Name = "ProcessEx stream reader" };
			mReader.Start();
		}

		internal void WaitForEnd(int pMilliseconds)
		{
			if (mReader != null)
				mReader.Join(pMilliseconds);
		}

		/// <summary>
		/// Returns at most the first <paramref name="pMaxChars"/> characters read so far.
		/// </summary>
		public string Read(int pMaxChars)
		{
			lock (mText)
				return mText.Length <= pMaxChars ? mText.ToString() : mText.ToString(0, pMaxChars);
		}
	}
}
