/*
 * Reports whether a bound value is an instance of the Type given as the converter parameter, for
 * one-way bindings.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(Object), typeof(Boolean), ParameterType = typeof(Type))]
    public class TypeToBooleanConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // A null value returns false before the parameter is checked, so a missing or wrong
            // parameter only throws once a non-null value is bound.
            if (null == pValue)
            {
                return false;
            }

            if (null == pParameter)
            {
                throw new ArgumentNullException("pParameter");
            }

            var type = pParameter as Type;
            if (null == type)
            {
                throw new ArgumentException("Argument must be a Type declaration.", "pParameter");
            }

            // Subtypes and implemented interfaces also match: a string value with parameter
            // typeof(object) gives true.
            return type.IsInstanceOfType(pValue);
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }
    }
}
