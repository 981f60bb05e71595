using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts from a given object is <c>null</c> to a <see
	/// cref="Visibility"/> to dictate whether the element is visible or not.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class NotNullToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// Gets or sets a value indicating whether the visibility result is inverted.
		/// </summary>
		///
		/// <value>
		/// <c>true</c> to invert the visibility result; otherwise, <c>false</c>.
		/// </value>
        public bool InvertVisibility { get; set; }

        #region IValueConverter Members

        /// <summary>
        /// Converts an object to a <see cref="Visibility"/> value.
        /// </summary>
        ///
        /// <param name="pValue">The value that is tested as <c>null</c>.</param>
        /// <param name="pTargetType">
        /// The type to convert to as <see cref="Visibility"/>.
        /// </param>
        /// <param name="pParameter">
        /// The converter pParameter to use - not implemented.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter - not implemented.
        /// </param>
        ///
        /// <returns>
        /// A value whether the element will be visible or not.
        /// </returns>
        public object Convert(object pValue,  Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// The target type check comes before any test of the value, so a wrong target throws
			// even for null.
			if (pTargetType != typeof(Visibility))
			{
				throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
            }
			// Only null counts as absent; empty strings and zero values still show the element.
			bool result = (pValue != null);

            // Invert visibility if specific by the Attribute.
			if (this.InvertVisibility)
			{
				// Inversion is applied after the null test, so with it set the element is shown
				// only for null values.
				result = !result;
			}

			// Absent values collapse rather than hide, so they take no layout space.
			return result ? Visibility.Visible : Visibility.Collapsed;
		}

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding target.
        /// </param>
        /// <param name="pTargetType">
        /// This <paramref name="pTargetType"/> is not used.
        /// </param>
        /// <param name="pParameter">
        /// This <paramref name="pParameter"/> is not used.
        /// </param>
        /// <param name="pCulture">
        /// This <paramref name="pCulture"/> is not used.
        /// </param>
        ///
        /// <returns>
        /// Throws <see cref="InvalidOperationException"/> if called.
        /// </returns>
        /// 
        /// <exception cref="InvalidOperationException">
        /// Converter cannot convert back.
        /// </exception>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			throw new InvalidOperationException("Converter cannot convert back.");
		}
		#endregion
	}
}
