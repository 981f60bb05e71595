/*
 * Combines several bound Visibility values into one for a multi-binding, looking only at elements
 * whose runtime type is Visibility. It returns Visible when any of them is Visible
 * (OnlyOneNeedsToBeVisible) or all of them are, otherwise Hidden.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
    [ValueConversion(typeof(object), typeof(Visibility))]
    public sealed class MultiVisibilityConverter : IMultiValueConverter
    {
        public bool OnlyOneNeedsToBeVisible { get; set; }

        public object Convert(object[] pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			if (pValue == null)
			{
				return null;
            }
			if (pTargetType == typeof(Visibility))
			{
				if (OnlyOneNeedsToBeVisible)
				{
					// With no Visibility elements, Any is false, so the result is Hidden; for
					// example, Collapsed and Visible give Visible.
					return pValue.Where(d => d.GetType() == typeof(Visibility)).Any(d => (Visibility)d == Visibility.Visible) ? Visibility.Visible : Visibility.Hidden;
				}
				else
				{
					// With no Visibility elements, All is true, so the result is Visible; for
					// example, Visible and Collapsed give Hidden.
					return pValue.Where(d => d.GetType() == typeof(Visibility)).All(d => (Visibility)d == Visibility.Visible) ? Visibility.Visible : Visibility.Hidden;
				}
			}
			throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
		}
        
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    }
}
