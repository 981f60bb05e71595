using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// PanelMarginConverter is an <see cref="IValueConverter"/> that converts from a <see
	/// cref="Double"/> that is used to specify a panel margin.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
	public sealed partial class PanelMarginConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Not supported.
		/// </summary>
		///
		/// <param name="pValue">This parameter is not used.</param>
		/// <param name="pTargetType">This parameter is not used.</param>
		/// <param name="pParameter">This parameter is not used.</param>
		/// <param name="pCulture">This parameter is not used.</param>
		///
		/// <returns>
		/// Nothing is returned, throws <see cref="InvalidOperationException"/>.
		/// </returns>
		/// 
		/// <exception cref="InvalidOperationException">
		/// Converter cannot convert in the requested manner.
		/// </exception>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture) 
		{
			// Only ConvertBack is in this part of the partial class, and it always throws, so
			// bindings using this converter must be one-way.
			throw new InvalidOperationException("Converter can only convert from double to double");
		}
		#endregion
	}
}
