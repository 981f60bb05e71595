/*
 * Maps a Type to the type it wraps when it is a Nullable. For example, int? maps to int, and
 * string stays string. The bound value must be a Type, or the cast throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    public class NullableToUnderlayingTypeConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            object lResult = Nullable.GetUnderlyingType((Type)pValue);
            // GetUnderlyingType returns null for types that are not Nullable, so the input type
            // itself is returned.
            if (lResult==null)
                lResult = pValue;
            return lResult;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }
    }
}
