using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts from a given object is <c>null</c> to a <see
	/// cref="FontStyles.Italic" />, otherwise <see cref="FontStyles.Normal"/>.
	/// </summary>
	[ValueConversion(typeof(object), typeof(FontStyles))]
	public sealed class NullToItalicConverter : IValueConverter
	{
		#region IValueConverter Members

        /// <summary>
        /// Converts an object to a <see cref="FontStyles"/> value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is tested as <c>null</c>.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to as <see cref="FontStyles"/>.
        /// </param>
        /// <param name="pParameter">
        /// The converter pParameter to use - not implemented.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter - not implemented.
        /// </param>
        ///
        /// <returns>
        /// Either <see cref="FontStyles.Italic"/> or <see cref="FontStyles.Normal"/>.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // The target type is checked first, so binding this to a property that is not
            // FontStyle throws rather than returning a wrong value.
            if (pTargetType == typeof(FontStyle) || pTargetType == typeof(FontStyles))
            {
                // Only null is italic; empty strings and default values still show in the normal
                // style.
                return pValue == null ? FontStyles.Italic : FontStyles.Normal;
            }
            // FontStyles is only the class holding the static style values, so the check also
            // accepts FontStyle, the type that font style properties report.
            throw new InvalidOperationException("Converter can only convert to value of type FontStyles.");
		}

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding target.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter parameter to use.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter.
        /// </param>
        ///
        /// <returns>
        /// A converted value.
        /// </returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			throw new InvalidOperationException("Converter cannot convert back.");
		}
		#endregion
	}
}
