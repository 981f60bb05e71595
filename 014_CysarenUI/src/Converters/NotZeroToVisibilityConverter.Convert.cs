using System;
using System.Windows;

namespace Cysaren.UI.Converters
{
	public sealed partial class NotZeroToVisibilityConverter
	{
		#region Convert

		/// <summary>
		/// Converts a number to a <see cref="Visibility"/> value.
		/// </summary>
		///
		/// <param name="pValue">The number that is tested against zero.</param>
		/// <param name="pTargetType">
		/// The type to convert to as <see cref="Visibility"/>.
		/// </param>
		/// <param name="pParameter">
		/// The converter pParameter to use - not implemented.
		/// </param>
		/// <param name="pCulture">
		/// The culture used to read a number given as text.
		/// </param>
		///
		/// <returns>
		/// <see cref="Visibility.Visible"/> for a number other than zero, else <see cref="Visibility.Collapsed"/>;
		/// the other way round when <see cref="InvertVisibility"/> is set.
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			if (pTargetType != typeof(Visibility))
			{
				throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
			}
			// Null, and text that is no number, count as zero.
			bool result;
			try
			{
				result = pValue != null && System.Convert.ToDouble(pValue, pCulture) != 0;
			}
			catch (FormatException)
			{
				result = false;
			}
			catch (InvalidCastException)
			{
				result = false;
			}

			if (this.InvertVisibility)
			{
				result = !result;
			}

			// Zero collapses rather than hides, so the element takes no layout space.
			return result ? Visibility.Visible : Visibility.Collapsed;
		}

		#endregion
	}
}
