using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts from a given object is <c>null</c> to a
	/// <see cref="Boolean"/> value.
	/// </summary>
	[ValueConversion(typeof(object), typeof(bool))]
	public sealed class NotNullToBooleanConverter : IValueConverter
	{
        /// <summary>
        /// Gets or sets a value indicating whether the result should be inverted.
        /// </summary>
        ///
        /// <value>
        /// <c>true</c> to [invert conversion]; otherwise, <c>false</c>.
        /// </value>
        public bool InvertConversion { get; set; }

        /// <summary>
        /// Converts an object to a <see cref="Boolean"/> value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is tested as <c>null</c>.
        /// </param>
        /// <param name="pTargetType">
        /// This <paramref name="pTargetType" /> is not used.
        /// </param>
        /// <param name="pParameter">
        /// The converter <paramref name="pParameter" />. Not used.
        /// </param>
        /// <param name="pCulture">
        /// The culture <paramref name="pCulture" />. Not used.
        /// </param>
        ///
        /// <returns>
        /// A boolean value whether the given object value is <c>null</c> or <c>false</c>.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
        {
            // Only null counts as false; empty strings, zero and false values all give true.
            bool result = (pValue != null);

            // With InvertConversion set the result means "is null" instead of "is not null", so
            // null gives true.
            return (this.InvertConversion) ? !result : result;
		}

		/// <summary>
		/// Converts a value.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value that is produced by the binding target.
		/// </param>
		/// <param name="pTargetType">
		/// This parameter is not used.
		/// </param>
		/// <param name="pParameter">
		/// This parameter is not used.
		/// </param>
		/// <param name="pCulture">
		/// This parameter is not used.
		/// </param>
		///
		/// <returns>
		/// Throws <see cref="InvalidOperationException"/> if called.
		/// </returns>
		/// 
		/// <exception cref="InvalidOperationException">
		/// Thrown for this method.
		/// </exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// Converting back would be ambiguous, because a boolean cannot be turned back into the
			// object it came from.
			throw new InvalidOperationException("Converter cannot convert back.");
		}
	}
}
