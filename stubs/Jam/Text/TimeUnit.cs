// Stand-in for the maker's framework, Jam.Text.TimeUnit.
using System.ComponentModel;

namespace Jam.Text
{
	/// <summary>
	/// Units of a duration, from milliseconds up.
	/// </summary>
	[TypeConverter(typeof(UnitEnumConverter))]
	public enum TimeUnit
	{
		Milliseconds,
		Seconds,
		Minutes,
		Hours,
		Days
	}
}
