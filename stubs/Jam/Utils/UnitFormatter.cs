// Stand-in for the maker's framework, Jam.Utils.UnitFormatter.
using System;
using System.Globalization;
using Jam.Text;

namespace Jam.Utils
{
	/// <summary>
	/// Formats sizes (in bytes) and durations (in milliseconds) in a suitable unit.
	/// </summary>
	public static class UnitFormatter
	{
		private static readonly string[] cByteUnitStrings = { "B", "KB", "MB", "GB", "TB" };
		private static readonly double[] cByteSteps = { 1024, 1024, 1024, 1024 };

		private static readonly string[] cTimeUnitStrings = { "ms", "s", "min", "h", "d" };
		private static readonly double[] cTimeSteps = { 1000, 60, 60, 24 };

		#region Bytes

		/// <summary>
		/// Formats <paramref name="pBytes"/> bytes in a suitable unit with two decimals.
		/// </summary>
		public static FormattedObject FormatByte(this long pBytes)
		{
			return FormatByte(pBytes, new FormattingOptions<ByteUnit>());
		}

		/// <summary>
		/// Formats <paramref name="pBytes"/> bytes as <paramref name="pOptions"/> say; the unit enum
		/// <typeparamref name="TUnit"/> counts from bytes (0) up in steps of 1024, as <see cref="ByteUnit"/> does.
		/// </summary>
		public static FormattedObject FormatByte<TUnit>(this long pBytes, FormattingOptions<TUnit> pOptions) where TUnit : struct
		{
			return Format(pBytes, Convert.ToInt32(pOptions.TargetUnit), pOptions.Mode, pOptions.NumberOfDecimals, pOptions.CustomThreshold, cByteSteps, cByteUnitStrings, typeof(ByteUnit));
		}

		/// <summary>
		/// Formats <paramref name="pBytes"/> bytes in the unit <paramref name="pUnit"/> with two decimals.
		/// </summary>
		public static FormattedObject FormatByte<TUnit>(this long pBytes, TUnit pUnit) where TUnit : struct, Enum
		{
			return FormatByte(pBytes, new FormattingOptions<TUnit>(FormattingMode.Manual, 2) { TargetUnit = pUnit });
		}

		#endregion

		#region Time

		/// <summary>
		/// Formats <paramref name="pMilliseconds"/> milliseconds in a suitable unit with two decimals.
		/// </summary>
		public static FormattedObject FormatTime(this long pMilliseconds)
		{
			return FormatTime(pMilliseconds, new FormattingOptions<TimeUnit>());
		}

		/// <summary>
		/// Formats <paramref name="pMilliseconds"/> milliseconds as <paramref name="pOptions"/> say; the unit enum
		/// <typeparamref name="TUnit"/> counts from milliseconds (0) up, as <see cref="TimeUnit"/> does.
		/// </summary>
		public static FormattedObject FormatTime<TUnit>(this long pMilliseconds, FormattingOptions<TUnit> pOptions) where TUnit : struct
		{
			return Format(pMilliseconds, Convert.ToInt32(pOptions.TargetUnit), pOptions.Mode, pOptions.NumberOfDecimals, pOptions.CustomThreshold, cTimeSteps, cTimeUnitStrings, typeof(TimeUnit));
		}

		/// <summary>
		/// Formats <paramref name="pMilliseconds"/> milliseconds in the unit <paramref name="pUnit"/> with two decimals.
		/// </summary>
		public static FormattedObject FormatTime<TUnit>(this long pMilliseconds, TUnit pUnit) where TUnit : struct, Enum
		{
			return FormatTime(pMilliseconds, new FormattingOptions<TUnit>(FormattingMode.Manual, 2) { TargetUnit = pUnit });
		}

		#endregion

		/// <summary>
		/// Picks the unit and formats the value; <paramref name="pSteps"/>[i] is the factor from unit i to unit i + 1.
		/// </summary>
		private static FormattedObject Format(long pValue, int pTargetUnit, FormattingMode pMode, int pDecimals, int pThreshold,
			double[] pSteps, string[] pUnitStrings, Type pUnitType)
		{
			double lValue = pValue;
			int lUnit = 0;
			switch (pMode)
			{
				case FormattingMode.Manual:
				case FormattingMode.UnitOnly:
					lUnit = Math.Max(0, Math.Min(pTargetUnit, pUnitStrings.Length - 1));
					for (int i = 0; i < lUnit; i++)
						lValue /= pSteps[i];
					break;
				case FormattingMode.Smallest:
					while (lUnit < pSteps.Length && Math.Abs(lValue) >= pSteps[lUnit])
						lValue /= pSteps[lUnit++];
					break;
				default:
					while (lUnit < pSteps.Length && Math.Abs(lValue) >= (pThreshold > 0 ? pThreshold : pSteps[lUnit]))
						lValue /= pSteps[lUnit++];
					break;
			}
			int lDecimals = lUnit == 0 && lValue == Math.Floor(lValue) ? 0 : Math.Max(0, pDecimals);
			return new FormattedObject(lValue.ToString("N" + lDecimals.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture), pUnitType)
			{
				UnitString = pMode == FormattingMode.UnitOnly ? null : pUnitStrings[lUnit],
				Index = lUnit
			};
		}
	}
}
