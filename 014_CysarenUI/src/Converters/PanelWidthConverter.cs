using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// PanelWithConverter is an <see cref="IValueConverter"/> that converts from a <see
	/// cref="Double"/> that is used to specify a panel width.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed class PanelWidthConverter : IValueConverter
	{
		/// <summary>
		/// Converts a <see langword="Double"/> to a negative value.
		/// </summary>
		///
		/// <param name="pValue">The source <see langword="Double"/>.</param>
		/// <param name="pTargetType">This parameter is not used.</param>
		/// <param name="pPArameter">This parameter is not used.</param>
		/// <param name="pCulture">The culture used to read the value.</param>
		///
		/// <returns>This value of <paramref name="pValue"/> in negative.</returns>
		public object Convert(object pValue, Type pTargetType, object pPArameter, System.Globalization.CultureInfo pCulture) 
		{
			return System.Convert.ToDouble(pValue, pCulture) * -1;
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		///
		/// <param name="pValue">This parameter is not used.</param>
		/// <param name="pTargetType">This parameter is not used.</param>
		/// <param name="pPArameter">This parameter is not used.</param>
		/// <param name="pCulture">This parameter is not used.</param>
		///
		/// <returns>
		/// Nothing is returned, throws <see cref="InvalidOperationException"/>.
		/// </returns>
		/// 
		/// <exception cref="InvalidOperationException">
		/// Converter cannot convert in the requested manner.
		/// </exception>
		public object ConvertBack(object pValue, Type pTargetType, object pPArameter, System.Globalization.CultureInfo pCulture) 
		{
			// The negation could be reversed, but this converter always throws, so bindings must
			// be one-way.
			throw new InvalidOperationException("Converter can only convert from double to a negative value of the double value");
		}
	}
}
