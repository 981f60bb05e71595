/*
 * Wraps a Color in a new SolidColorBrush, and in reverse reads back a brush's Color. Input of any
 * other type converts to null.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(Color), typeof(Brush))]
    internal class ColorToBrushConverter : IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // The as-cast to Color? succeeds only for a boxed Color, so any other value returns
            // null.
            var lValue = pValue as Color?;
            if (lValue == null)
                return null;

            return new SolidColorBrush(lValue.Value);
        }


        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Gradient and other non-solid brushes have no single colour, so they also map to
            // null.
            var lValue = pValue as SolidColorBrush;
            if (lValue == null)
                return null;
            return lValue.Color;
        }
    }
}
