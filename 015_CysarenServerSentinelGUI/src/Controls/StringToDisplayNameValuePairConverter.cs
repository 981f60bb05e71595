/*
 * Wraps any non-null value in a DisplayNameValuePair whose type argument is the value's runtime
 * type, passing the value and its ToString text to the constructor. ConvertBack unwraps such pairs
 * again.
 */
#region using

using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
    [ValueConversion(typeof(string), typeof(IDisplayNameValuePair<>))]
    public class StringToDisplayNameValuePairConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object pValue, Type pTargetType,
                              object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) return null;

            // For example, a string gives DisplayNameValuePair<string> and an int gives
            // DisplayNameValuePair<int>.
            var dispValueType = typeof(DisplayNameValuePair<>).MakeGenericType(pValue.GetType());

            var displayNameValuePair = Activator.CreateInstance(dispValueType, pValue, pValue.ToString());

            return displayNameValuePair;
        }

        public object ConvertBack(object pValue, Type pTargetType,
                                  object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) return null;

            var displayNameValuePair = pValue as IDisplayNameValuePair<object>;

            if (null != displayNameValuePair) return displayNameValuePair.Value;

            // When the direct cast fails, the runtime type's interfaces are checked and Value is
            // read by reflection, so a pair with any type argument is unwrapped.
            if (pValue.GetType().ImplementsInterface(typeof(IDisplayNameValuePair<>)))
            {
                return pValue.GetType().GetProperty("Value").GetValue(pValue);
            }

            // Values that are not pairs are returned as they are.
            return pValue;
        }

        #endregion
    }
}
