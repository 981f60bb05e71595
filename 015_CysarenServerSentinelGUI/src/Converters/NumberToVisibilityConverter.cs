/*
 * Shows an element only when a number passes a comparison given in the parameter, such as "<= 10".
 * A value of 7 then gives Visible, and 12 gives Collapsed. Null input throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    public class NumberToVisibilityConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null)
            {
                throw new ArgumentNullException("pValue");
            }
            if (pParameter == null)
            {
                throw new ArgumentNullException("pParameter");
            }

            bool lVisible;
            double lValue = System.Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
            // Tokens are split on spaces with empty entries removed, so an operator and a number
            // separated by several spaces still parse. The number must be the second token.
            string[] lTokens = pParameter.ToString().Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            double lMaxValue = System.Convert.ToDouble(lTokens[1], CultureInfo.InvariantCulture);
            // Only the "<=" operator is recognised. Any other operator gives Collapsed.
            if (lTokens[0].Equals("<=", StringComparison.Ordinal))
            {
                lVisible = lValue <= lMaxValue;
            }
            else
            {
                lVisible = false;
            }

            if (lVisible)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }
    }
}
