using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which casts to <see cref="Visibility"/> based on whether the given object is null or string empty.
	/// </summary>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public sealed class NullOrStringEmptyToVisibilityConverter : IValueConverter
	{
        /// <summary>
        /// Gets or sets a value indicating whether the visibility result is inverted.
        /// </summary>
        ///
        /// <value>
        /// <c>true</c> to invert the visibility result; otherwise, <c>false</c>.
        /// </value>
        public bool InvertVisibility { get; set; }
        
        #region Convert
		
		/// <summary>
		/// Converts an object to a <see cref="Visibility"/> value.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value that is tested as <c>null</c>.
		/// </param>
		/// <param name="pTargetType">
		/// The type to convert to as <see cref="Visibility"/>.
		/// </param>
		/// <param name="pParameter">
		/// The converter pParameter to use - not implemented.
		/// </param>
		/// <param name="pCulture">
		/// The culture to use in the converter. Unused.
		/// </param>
		/// 
		/// <returns>
		/// A value whether the element will be visible or not.
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// A null value counts as empty and is never passed to ToString.
			bool result = (pValue != null);
            
            if (result)
            {
                object val = pValue;
                // Non-string values are tested through ToString, so an object whose text is empty
                // is treated like an empty string, while whitespace still counts as content.
                result = !string.IsNullOrEmpty(val.ToString());
            }

            // Invert visibility if specific by the Attribute.
			if (this.InvertVisibility)
			{
				// Inversion is applied after both tests, so with it set null and empty values
				// become Visible.
				result = !result;
			}

			// Empty values collapse rather than hide, so they take no layout space.
			return result ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion

		#region ConvertBack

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
			throw new System.InvalidOperationException("Converter cannot convert back.");
		}
		#endregion
	}
}
