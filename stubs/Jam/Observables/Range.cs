// Stand-in for the maker's framework (Jam.Observables): only the members the product calls.
using System.Globalization;

namespace Jam.Observables
{
	/// <summary>
	/// A range of whole numbers from <see cref="Start"/> to <see cref="End"/>, both included.
	/// </summary>
	public class Range
	{
		/// <summary>
		/// Creates the range <paramref name="pStart"/>..<paramref name="pEnd"/>.
		/// </summary>
		public Range(int pStart, int pEnd)
		{
			Start = pStart;
			End = pEnd;
		}

		/// <summary>
		/// Gets the first number.
		/// </summary>
		public int Start { get; }

		/// <summary>
		/// Gets the last number.
		/// </summary>
		public int End { get; }

		/// <inheritdoc />
		public override string ToString()
		{
			return Start == End ? Start.ToString(CultureInfo.InvariantCulture) : string.Format(CultureInfo.InvariantCulture, "{0}-{1}", Start, End);
		}
	}
}
