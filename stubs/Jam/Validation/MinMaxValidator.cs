// Stand-in for the maker's framework (Jam.Validation): only the members the product calls.
using System;
using System.Globalization;

namespace Jam.Validation
{
	/// <summary>
	/// Accepts a number within an optional minimum and maximum (both inclusive).
	/// </summary>
	public class MinMaxValidator : IValidator
	{
		#region Construction

		/// <summary>
		/// Creates a validator for the range <paramref name="pMinimum"/>..<paramref name="pMaximum"/>; null means no limit on that side.
		/// </summary>
		public MinMaxValidator(decimal? pMinimum, decimal? pMaximum)
		{
			Minimum = pMinimum;
			Maximum = pMaximum;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the smallest allowed value, or null.
		/// </summary>
		public decimal? Minimum { get; }

		/// <summary>
		/// Gets the largest allowed value, or null.
		/// </summary>
		public decimal? Maximum { get; }

		#endregion

		#region Methods

		/// <summary>
		/// Checks that <paramref name="pValue"/> (a number, a time span in seconds, or a number as text) is within the range.
		/// </summary>
		public ValidationResult Validate(object pValue)
		{
			decimal lNumber;
			if (!TryGetNumber(pValue, out lNumber))
				return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, ValidationMessages.NotANumber, pValue));
			if (Minimum.HasValue && lNumber < Minimum.Value)
				return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, ValidationMessages.Minimum, Minimum.Value));
			if (Maximum.HasValue && lNumber > Maximum.Value)
				return new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, ValidationMessages.Maximum, Maximum.Value));
			return new ValidationResult(true);
		}

		private static bool TryGetNumber(object pValue, out decimal pNumber)
		{
			pNumber = 0;
			if (pValue == null)
				return false;
			if (pValue is TimeSpan)
			{
				pNumber = (decimal)((TimeSpan)pValue).TotalSeconds;
				return true;
			}
			string lText = pValue as string;
			if (lText != null)
				return decimal.TryParse(lText, NumberStyles.Number, CultureInfo.CurrentCulture, out pNumber)
				       || decimal.TryParse(lText, NumberStyles.Number, CultureInfo.InvariantCulture, out pNumber);
			try
			{
				pNumber = Convert.ToDecimal(pValue, CultureInfo.InvariantCulture);
				return true;
			}
			catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
			{
				return false;
			}
		}

		#endregion
	}
}
