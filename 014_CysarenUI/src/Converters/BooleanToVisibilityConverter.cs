using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
    /// <summary>
    /// A <see cref="IValueConverter"/> which casts from a given boolean value to a <see
    /// cref="Visibility"/> to dictate whether the element is visible or not.
    /// </summary>
    [ValueConversion(typeof(Nullable<bool>), typeof(Visibility))]
    public sealed class BooleanToVisibilityConverter : IValueConverter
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
        /// Converts a given <see cref="Boolean"/> value into a <see cref="Visibility"/> enum value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The <c>Boolean</c> value that is to be converted or maybe <c>null</c>.
        /// </param>
        /// <param name="pTargetType">
        /// The target type of the value to convert to.
        /// </param>
        /// <param name="pParameter">
        /// A converter <paramref name="pParameter" />. Not used.
        /// </param>
        /// <param name="pCulture">
        /// The culture information.
        /// </param>
        ///
        /// <returns>
        /// An enum value from <see cref="Visibility"/>.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
            // Because the control may not have been set to anything.
            bool result = pValue != null ? System.Convert.ToBoolean(pValue, pCulture) : true;
            
            // Invert visibility if specific by the Attribute.
			if (this.InvertVisibility)
			{
				// Inversion is applied after the null default, so with it set a null value becomes
				// Collapsed.
				result = !result;
			}

			// False values collapse rather than hide, so they take no layout space.
			return result ? Visibility.Visible : Visibility.Collapsed;
		}
		#endregion

		#region ConvertBack

		/// <summary>
		/// Not supported.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value that is produced by the binding target (Visibility). Not used.
		/// </param>
		/// <param name="pTargetType">
		/// The type to convert to. Not used.
		/// </param>
		/// <param name="pParameter">
		/// The converter parameter to use. Not used.
		/// </param>
		/// <param name="pCulture">
		/// The culture to use in the converter. Not used.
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
