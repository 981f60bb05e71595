// Stand-in for the maker's framework, Jam.Text.FormattingMode.

namespace Jam.Text
{
	/// <summary>
	/// How <see cref="Jam.Utils.UnitFormatter"/> picks the unit of a value.
	/// </summary>
	public enum FormattingMode
	{
		/// <summary>
		/// The next larger unit is taken while the value reaches the threshold
		/// (<see cref="FormattingOptions{T}.CustomThreshold"/>, or else the step to that unit).
		/// </summary>
		Automatic,

		/// <summary>
		/// The value is shown in <see cref="FormattingOptions{T}.TargetUnit"/>.
		/// </summary>
		Manual,

		/// <summary>
		/// The largest unit in which the value is still at least 1, so the number is the smallest one.
		/// </summary>
		Smallest,

		/// <summary>
		/// The value is converted into <see cref="FormattingOptions{T}.TargetUnit"/> and shown without the unit.
		/// </summary>
		UnitOnly
	}
}
