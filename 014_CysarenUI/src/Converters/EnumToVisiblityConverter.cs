using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// EnumToVisiblityConverter is an <see cref="IValueConverter"/> that converts from an enum to
	/// <see cref="Visibility"/>.
	/// </summary>
	public class EnumToVisiblityConverter : IValueConverter
	{
		/// <summary>
		/// Flag that determines if the visibility result is inverted.
		/// </summary>
		private bool _invertVisibility;

		/// <summary>
		/// Gets or sets a value indicating whether the visibility result is inverted.
		/// </summary>
		///
		/// <value>
		/// <c>true</c> to invert the visibility result; otherwise, <c>false</c>.
		/// </value>
		public bool InvertVisibility
		{
			get
			{
				return _invertVisibility;
			}

			set
			{
				_invertVisibility = value;
			}
		}

		#region IValueConverter Members

		/// <summary>
		/// Converts an enum value to a <see cref="Visibility"/> value.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value produced by the binding source.
		/// </param>
		/// <param name="pTargetType">
		/// The requested type for the binding target.
		/// </param>
		/// <param name="pParameter">
		/// The converter parameter. This must be the enum member to compare with.
		/// </param>
		/// <param name="pCulture">
		/// The culture information
		/// </param>
		///
		/// <returns>
		/// <see cref="Visibility.Visible"/> when the value equals the parameter; otherwise
		/// <see cref="Visibility.Collapsed"/>.
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
            // object.Equals compares boxed enum values, so the parameter must be the enum member
            // itself; a member name given as a plain string never matches and the result is
            // Collapsed.
            bool isVisible = object.Equals(pValue, pParameter);

            // Inversion is applied after the comparison, so with it set every value except the
            // parameter becomes Visible.
            bool invert = this.InvertVisibility;
            if (invert)
            {
                isVisible = !isVisible;
            }

            // Non-matching values collapse rather than hide, so they take no layout space.
            return isVisible ? Visibility.Visible : Visibility.Collapsed;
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
			throw new System.InvalidOperationException("Converter cannot convert back.");
		}

		#endregion
	}
}
