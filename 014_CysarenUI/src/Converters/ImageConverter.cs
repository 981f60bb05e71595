using System;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// ImageConverter is an <see cref="IValueConverter"/> that converts between standard <see
	/// cref="System.Drawing.Bitmap"/> objects and the WPF <see cref="System.Windows.Media.Imaging.BitmapImage"/>
	/// objects. This is used to populate object binding data intended to be used in WPF.
	/// </summary>
	public sealed class ImageConverter : IValueConverter
	{
		/// <summary>
		/// Converts a <see langword="Drawing.Bitmap"/> to a <see langword="BitmapImage"/>.
		/// </summary>
		///
		/// <param name="pValue">
		/// The <see langword="Drawing.Bitmap"/> object to convert.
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
		/// The converted <see langword="BitmapImage"/> object or the original object if the source
		/// cannot be converted.
		/// </returns>
		public object Convert(object pValue, System.Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// Only System.Drawing.Bitmap values are converted, through the ToBitmapImage
			// extension; anything else, including null or an existing WPF image, passes through
			// unchanged so the binding still works.
			return (pValue is System.Drawing.Bitmap image) ? image.ToBitmapImage() : pValue;
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        ///
        /// <param name="pValue">
        /// This parameter is not used.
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
        /// Nothing is returned, throws <see cref="System.InvalidOperationException"/>.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// Thrown for this method.
        /// </exception>
        public object ConvertBack(object pValue, System.Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// There is no conversion from a WPF image back to a Bitmap, so the binding must be
			// one-way.
			throw new System.InvalidOperationException("Converter cannot convert back.");
		}
	}
}
