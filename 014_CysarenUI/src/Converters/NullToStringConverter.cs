using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
    /// <summary>
    /// A <see cref="IValueConverter"/> which converts a <c>null</c> value to a configurable
    /// string, by default string empty.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public sealed class NullToStringConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the string value that is used if the passed value is <c>null</c>.
        /// </summary>
        ///
        /// <value>
        /// The value intended to be used if the passed value is <c>null</c>.
        /// </value>
        public string StringValue { get; set; } = string.Empty;

        /// <summary>
        /// Converts an object to a <see cref="string"/> value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is tested as <c>null</c>.
        /// </param>
        /// <param name="pTargetType">
        /// This parameter is not used.
        /// </param>
        /// <param name="pParameter">
        /// The converter pParameter to use - not implemented.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter - not implemented.
        /// </param>
        ///
        /// <returns>
        /// The either the original object or a string.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // Only null is replaced; empty strings and other objects are passed through as they
            // are, so the result is not always a string. With the default StringValue, null shows
            // as an empty string.
            return (pValue == null) ? this.StringValue : pValue;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">The value that is produced by the binding target
        /// (Visibility).</param>
        /// <param name="pTargetType">The type to convert to.</param>
        /// <param name="pParameter">The converter parameter to use.</param>
        /// <param name="pCulture">The culture to use in the converter.</param>
        ///
        /// <returns>A converted value.</returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // Converting back would be ambiguous, because StringValue cannot be told apart from a
            // real value with the same text.
            throw new System.InvalidOperationException("Converter cannot convert back.");
        }
    }
}
