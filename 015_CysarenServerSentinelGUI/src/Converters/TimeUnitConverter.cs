/*
 * Formats a duration as text for one-way bindings. The bound value goes through ToInt64 and then
 * FormatTime. FormatTime chooses the unit itself when set to Automatic, and otherwise uses the
 * unit given at construction. The parameterless constructor, which XAML uses, fixes milliseconds.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    public class TimeUnitConverter : IValueConverter
    {
        private TimeUnit mTimeUnit;

        public TimeUnitConverter()
        {
            this.mTimeUnit = TimeUnit.Milliseconds;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="TimeUnitConverter" />.
        /// </summary>
        /// <param name="pTimeUnit">The desired time unit of the converter.</param>
        public TimeUnitConverter(TimeUnit pTimeUnit)
        {
            this.mTimeUnit =pTimeUnit;
        }

        public object Convert(object pValue, Type targetType, object parameter, CultureInfo culture)
        {
            // Automatic is handled on its own because FormatTime without a unit picks a unit
            // itself.
            if (mTimeUnit==TimeUnit.Automatic)
            {
                return pValue.ToInt64().FormatTime();
            }
            else
            {
                return pValue.ToInt64().FormatTime(mTimeUnit);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter,

            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
