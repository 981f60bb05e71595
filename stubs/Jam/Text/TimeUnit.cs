// Stand-in for the maker's framework, Jam.Text.TimeUnit.

namespace Jam.Text
{
	/// <summary>
	/// Units of a duration, from milliseconds up.
	/// </summary>
	public enum TimeUnit
	{
		Milliseconds,
		Seconds,
		Minutes,
		Hours,
		Days
	}
}
