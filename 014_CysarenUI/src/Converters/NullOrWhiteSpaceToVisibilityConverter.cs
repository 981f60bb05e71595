using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts from a given object is <c>null</c> or white
	/// space the value of <see cref="Visibility.Hidden"/> is returned,
	/// otherwise <see cref="Visibility.Visible"/>.
	/// </summary>
	[ValueConversion(typeof(object), typeof(Visibility))]
	public sealed class NullOrWhiteSpaceToVisibilityConverter : IValueConverter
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
        /// <param name="pValue">
        /// The value that is tested as <c>null</c> or white space.
        /// </param>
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
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// Null counts as blank and is never passed to ToString.
			bool result = (pValue != null);

            if (result)
            {
                // The test runs on ToString, so an object whose text is only spaces, tabs or
                // newlines is treated like an empty value.
                result = !string.IsNullOrWhiteSpace(pValue.ToString());
            }

            // Invert visibility if specific by the Attribute.
			if (this.InvertVisibility)
			{
				// Inversion is applied after both tests, so with it set blank values become
				// Visible.
				result = !result;
			}

			// Unlike the empty-string converter, blank values give Hidden, so the element keeps
			// its layout space.
			return result ? Visibility.Visible : Visibility.Hidden;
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
        /// Converter cannot convert back.
        /// </exception>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			throw new InvalidOperationException("Converter cannot convert back.");
		}
		#endregion
	}
}
