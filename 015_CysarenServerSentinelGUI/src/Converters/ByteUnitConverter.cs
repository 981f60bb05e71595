/*
 * Formats a byte count as text for one-way bindings. The bound value goes through ToInt64 and then
 * FormatByte. FormatByte picks the unit itself when the converter is set to Automatic, and
 * otherwise uses the fixed unit chosen at construction. The parameterless constructor, which XAML
 * uses, fixes megabytes.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    public class ByteUnitConverter : IValueConverter
    {
        private readonly ByteUnit mByteUnit;

        public ByteUnitConverter()
        {
            this.mByteUnit = ByteUnit.MegaByte;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ByteUnitConverter" />.
        /// </summary>
        /// <param name="pByteUnit">The desired byte unit of the converter.</param>
        public ByteUnitConverter(ByteUnit pByteUnit)
        {
            this.mByteUnit =pByteUnit;
        }

        public object Convert(object pValue, Type targetType, object parameter, CultureInfo culture)
        {
            if (mByteUnit == ByteUnit.Automatic)
            {
                return pValue.ToInt64().FormatByte();
            }
            else
            {
                return pValue.ToInt64().FormatByte(mByteUnit);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only display is supported, so a TwoWay binding fails here on write-back.
            throw new NotImplementedException();
        }
    }
}
