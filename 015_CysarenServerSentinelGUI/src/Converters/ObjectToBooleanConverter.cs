/*
 * Yields true when the bound value equals the converter parameter according to object.Equals.
 * Boxed values compare by value, and two nulls compare equal. It cannot convert back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(object), typeof(bool), ParameterType = typeof(object))]
    internal sealed class ObjectToBooleanConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // A string parameter from XAML equals only a string value, not an enum or number with
            // the same text.
            return Equals(pValue, pParameter);
        }


        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }
    }
}
