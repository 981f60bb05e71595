/*
 * Maps a SensorStatus to one of three brushes that are assigned as properties on the converter,
 * for one-way bindings. Any other input yields null.
 */
using System;
using System.Globalization;
using System.Windows.Media;
using System.Windows.Data;

using Cysaren.DataModel.Sensors;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(SensorStatus), typeof(Brush))]
    class SensorStatusToBrushConverter : IValueConverter
    {
        public Brush ErrorBrush { get; set; }

        public Brush OkBrush { get; set; }

        public Brush WarningBrush { get; set; }

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // The as-cast gives a null nullable for null or non-SensorStatus input, and that falls
            // through to default. A brush left unset also comes back as null.
            switch (pValue as SensorStatus?)
            {
                case SensorStatus.OK:
                    return OkBrush;
                case SensorStatus.WARNING:
                    return WarningBrush;
                case SensorStatus.ERROR:
                    return ErrorBrush;
                default:
                    return null;
            }
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }
    }
}
