// Stand-in for the maker's framework, Jam.Text.ByteUnit.
using System.ComponentModel;

namespace Jam.Text
{
	/// <summary>
	/// Units of a size; each is 1024 times the one before.
	/// </summary>
	[TypeConverter(typeof(UnitEnumConverter))]
	public enum ByteUnit
	{
		Byte,
		KiloByte,
		MegaByte,
		GigaByte,
		TeraByte
	}
}
