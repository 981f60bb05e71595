// Stand-in for the maker's framework, Jam.Text.FormattingOptions<T>.
using System;

namespace Jam.Text
{
	/// <summary>
	/// How a value with a unit of the enum <typeparamref name="T"/> (<see cref="ByteUnit"/> or
	/// <see cref="TimeUnit"/>) is formatted.
	/// </summary>
	public class FormattingOptions<T> where T : struct
	{
		/// <summary>
		/// Automatic mode with two decimals.
		/// </summary>
		public FormattingOptions() : this(FormattingMode.Automatic, 2)
		{
		}

		/// <summary>
		/// The mode <paramref name="pMode"/> with <paramref name="pNumberOfDecimals"/> decimals.
		/// </summary>
		public FormattingOptions(FormattingMode pMode, int pNumberOfDecimals)
		{
			Mode = pMode;
			NumberOfDecimals = pNumberOfDecimals;
		}

		/// <summary>
		/// How the unit is picked.
		/// </summary>
		public FormattingMode Mode { get; set; }

		/// <summary>
		/// The unit for <see cref="FormattingMode.Manual"/> and <see cref="FormattingMode.UnitOnly"/>.
		/// </summary>
		public T TargetUnit { get; set; }

		/// <summary>
		/// The number of decimals shown.
		/// </summary>
		public int NumberOfDecimals { get; set; }

		/// <summary>
		/// For <see cref="FormattingMode.Automatic"/>: the number from which the next larger unit is
		/// taken; 0 or less: the step to that unit (1024 bytes, 1000 ms, 60 s …).
		/// </summary>
		public int CustomThreshold { get; set; }
	}
}
