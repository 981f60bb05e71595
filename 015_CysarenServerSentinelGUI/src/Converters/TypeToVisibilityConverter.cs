/*
 * Shows an element only when the bound value is an instance of the Type passed as the converter
 * parameter, and otherwise yields FalseValue. Its parameter checks follow the same order as
 * TypeToBooleanConverter.
 */
using System;
using System.Windows;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(Object), typeof(Visibility), ParameterType = typeof(Type))]
    public class TypeToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Collapsed removes the element from layout, while setting Hidden keeps its space.
        /// </summary>
        public Visibility FalseValue { get; set; } = Visibility.Collapsed;

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // A null value returns FalseValue without the parameter being checked.
            if (null == pValue)
            {
                return FalseValue;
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

            // Derived types match too: a string with parameter typeof(object) gives Visible.
            return type.IsInstanceOfType(pValue) ? Visibility.Visible : FalseValue;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }
    }
}
