using System;

namespace Cysaren.UI.Converters
{
	public sealed partial class PanelMarginConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Converts a <see langword="Double"/> panel size to the margin that moves the panel out of
		/// view by that size, i.e. its negative value.
		/// </summary>
		///
		/// <param name="pValue">The source <see langword="Double"/>.</param>
		/// <param name="pTargetType">This parameter is not used.</param>
		/// <param name="pParameter">This parameter is not used.</param>
		/// <param name="pCulture">The culture used to read the value.</param>
		///
		/// <returns>The value of <paramref name="pValue"/> in negative.</returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			return System.Convert.ToDouble(pValue, pCulture) * -1;
		}

		#endregion
	}
}
