using System;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

namespace Cysaren.UI.Converters
{
    /// <summary>
    /// EnumToDisplayNameConverter is an <see cref="IValueConverter"/> that converts from an
    /// enumeration to a string.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        /// <summary>
        /// Converts from an Enumeration into a resource name.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding source.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter parameter to use. Not used.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter. Not used.
        /// </param>
        ///
        /// <returns>
        /// A converted value.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // Values that are not enums, including null, fall through to null rather than
            // throwing.
            Enum enumeration = pValue as Enum;
            // The display text comes from the GetDisplayName extension; this converter adds no
            // fallback of its own.
            return (enumeration != null) ? enumeration.GetDisplayName() : null;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding target.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter parameter to use. Not used.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter. Not used.
        /// </param>
        ///
        /// <returns>
        /// Nothing is returned, throws <see cref="InvalidOperationException"/>.
        /// </returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            throw new System.InvalidOperationException("Converter cannot convert back.");
        }
    }
}
