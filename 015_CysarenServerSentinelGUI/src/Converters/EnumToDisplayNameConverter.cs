/*
 * Turns an enum value into its display name through the GetDisplayName extension. Null stays null,
 * and values that are not enums pass through unchanged. The conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(Enum), typeof(String))]
    public class EnumToDisplayNameConverter : IValueConverter
    {
        #region IValueConverter Member

        public object Convert(object pValue, Type pTargetType,
            object pParameter, CultureInfo pCulture)
        {
            if (pValue == null)
                return null;

            var lValue = pValue as Enum;
            // Passing non-enum values through lets the same binding show plain strings or numbers
            // without failing.
            if (lValue == null)
                return pValue;

            return lValue.GetDisplayName();
        }


        public object ConvertBack(object pValue, Type pTargetType,
            object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
