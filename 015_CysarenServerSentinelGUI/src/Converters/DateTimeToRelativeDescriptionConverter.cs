/*
 * Converter that carries a Minimal flag set from XAML. Its ConvertBack throws
 * NotSupportedException, so bindings that use it must be one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(DateTime), typeof(String))]
    internal partial class DateTimeToRelativeDescriptionConverter : DependencyObject, IValueConverter
    {
        private bool mMinimal;

        public bool Minimal
        {
            get { return mMinimal; }
            set { mMinimal = value; }
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter,
            CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }
    }
}
