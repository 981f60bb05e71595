using System;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// A <see cref="IValueConverter"/> which converts a given number to a
	/// <see cref="Visibility"/> to dictate whether the element is visible or not.
	/// </summary>
	[ValueConversion(typeof(int), typeof(Visibility))]
	public sealed partial class NotZeroToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// Gets or sets a value indicating whether the visibility result is inverted.
		/// </summary>
		///
		/// <value>
		/// <c>true</c> to invert the visibility result; otherwise, <c>false</c>.
		/// </value>
		public bool InvertVisibility { get; set; }
		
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
		/// The converter <paramref name="pParameter"/> to use. Not used.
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
			// Only ConvertBack is in this part of the partial class, and it always throws, so
			// bindings using this converter must be one-way.
			throw new InvalidOperationException("Converter cannot convert back.");
		}
		#endregion
	}
}
