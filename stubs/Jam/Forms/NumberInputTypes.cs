// Stand-in for the maker's framework, Jam.Forms.NumberInputTypes: the kinds of number a
// NumberTextBox accepts.
namespace Jam.Forms
{
	/// <summary>
	/// The numbers a <see cref="NumberTextBox"/> accepts.
	/// </summary>
	public enum NumberInputTypes
	{
		/// <summary>Numbers with an optional minus sign and decimal separator (the default).</summary>
		Decimal,
		/// <summary>Whole numbers without sign.</summary>
		Integer,
		/// <summary>Whole numbers with an optional minus sign.</summary>
		Negative
	}
}
