using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts a <see cref="Boolean"/> value and returns the
	/// opposite boolean value.
	/// </summary>
	[ValueConversion(typeof(bool), typeof(bool))]
	public class InverseBooleanConverter : IValueConverter
	{
		/// <summary>
		/// Converts a boolean value to the opposite boolean value.
		/// </summary>
		///
		/// <param name="pValue">
		/// The boolean value to convert from.
		/// </param>
		/// <param name="pTargetType">
		/// The expected target type to convert to. This must be the same type as the value (bool).
		/// </param>
		/// <param name="pParameter">
		/// This <paramref name="pParameter"/> is not used.
		/// </param>
		/// <param name="pCulture">
		/// This <paramref name="pCulture"/> is not used.
		/// </param>
		///
		/// <returns><c>true</c> or <c>false</c></returns>
		///
		/// <exception cref="InvalidOperationException">
		/// Thrown if the target is not a boolean.
		/// </exception>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			// Null stays null so a nullable boolean source passes through as the indeterminate
			// state.
			if (pValue == null)
			{
				return null;
			}
			// Only a boxed bool is accepted; strings like "True" and numbers throw instead of
			// being parsed.
			if (pValue is bool)
			{
				// For example, true becomes false and false becomes true.
				return !(bool)pValue;
			}
			throw new InvalidOperationException("The target must be a boolean or nullable boolean");
		}

		/// <summary>
		/// Converts a boolean value to the opposite boolean value.
		/// </summary>
		///
		/// <param name="pValue">
		/// The boolean value to convert from.
		/// </param>
		/// <param name="pTargetType">
		/// The expected target type to convert to. This must be the same type as the value (bool).
		/// </param>
		/// <param name="pParameter">
		/// This parameter is not used.
		/// </param>
		/// <param name="pCulture">
		/// This parameter is not used.
		/// </param>
		///
		/// <returns><c>true</c> or <c>false</c></returns>
		///
		/// <exception cref="InvalidOperationException">
		/// Thrown if the target is not a boolean.
		/// </exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
            // Inversion is its own inverse, so ConvertBack reuses Convert and a two-way binding
            // round-trips the value.
            return Convert(pValue, pTargetType, pParameter, pCulture);
        }
	}
}
