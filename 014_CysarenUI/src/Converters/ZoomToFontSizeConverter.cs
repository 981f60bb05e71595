using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// ZoomToFontSizeConverter is an <see cref="IValueConverter"/> that converts a zoom factor
	/// (1.0 = 100 %) to a font size: the factor times <see cref="BaseFontSize"/>.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed class ZoomToFontSizeConverter : IValueConverter
	{
		/// <summary>
		/// The font size at a zoom factor of 1.0; the system message font size unless set.
		/// </summary>
		public double BaseFontSize { get; set; } = SystemFonts.MessageFontSize;

		/// <summary>
		/// Converts a zoom factor to a font size; for example 1.5 with a base of 12 gives 18.
		/// </summary>
		///
		/// <param name="pValue">The zoom factor.</param>
		/// <param name="pTargetType">This parameter is not used.</param>
		/// <param name="pParameter">This parameter is not used.</param>
		/// <param name="pCulture">The culture used to read the value.</param>
		///
		/// <returns>The font size as a <see langword="Double"/>.</returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			return System.Convert.ToDouble(pValue, pCulture) * BaseFontSize;
		}

		/// <summary>
		/// Converts a font size back to its zoom factor.
		/// </summary>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			return System.Convert.ToDouble(pValue, pCulture) / BaseFontSize;
		}
	}
}
