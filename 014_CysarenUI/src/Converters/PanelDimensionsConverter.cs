using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// PanelDimensionsConverter is an <see cref="IValueConverter"/> that converts from a <see
	/// cref="Double"/> array that is used to specify the X,Y dimensions of a panel.
	/// </summary>
	[ValueConversion(typeof(double[]), typeof(double))]
	public sealed class PanelDimensionsConverter : IMultiValueConverter
	{
		#region IMultiValueConverter Members

		/// <summary>
		/// Converts a given <see cref="Double"/> value into a summed negative value.
		/// </summary>
		///
		/// <param name="pValues">The array of doubles to sum.</param>
		/// <param name="pTargetType">
		/// The type to convert to as a <see cref="Double"/>.
		/// </param>
		/// <param name="pParameter">
		/// The converter parameter to use - not implemented.
		/// </param>
		/// <param name="pCulture">
		/// The culture to use in the converter - not implemented.
		/// </param>
		///
		/// <returns>
		/// The negated sum of the values.
		/// </returns>
		public object Convert(object[] pValues, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// The sum starts at 0 and never becomes null, so the null checks below always pass and
			// the result is never null.
			double? sum = 0;
			for (int i = 0; i < pValues.Length; i++)
			{
				// Only values whose text parses as a number count, and null elements are skipped.
				// Parsing uses the current culture.
				if (pValues[i] != null && Double.TryParse(pValues[i].ToString(), out double valueAsDouble))
				{
					if (sum != null)
					{
						// For example, inputs 100, "20" and 12.5 sum to 132.5.
						sum += valueAsDouble;
					}
				}
			}
			if (sum != null)
			{
				// The result is negated, so inputs 100 and 20 give -120.
				sum *= -1;
			}
			// The result is a boxed double, or 0 when no value parses.
			return sum;
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		/// 
		/// <returns>
		/// Nothing is returned, throws <see cref="InvalidOperationException"/>.
		/// </returns>
		public object[] ConvertBack(object pValue, Type[] pTargetTypes, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			throw new InvalidOperationException("Converter can only convert from double[] to a negative value of the double values and sum then");
		}
        #endregion
	}
}
