/*
 * Converts a DateTime from UTC to local time for display, and back to UTC when the target writes
 * it. Null passes through in both directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(DateTime), typeof(DateTime))]
    public class UtcToLocalDateTimeConverter : IValueConverter
    {
        #region Implementation for IValueConverter

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null)
                return null;

            var lValue = (DateTime)pValue;
            // ToLocalTime treats an Unspecified Kind as UTC and leaves a Local value unchanged.
            return lValue.ToLocalTime();
        }


        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null)
                return null;

            var lValue = (DateTime)pValue;
            // ToUniversalTime treats an Unspecified Kind as local time, which matches the values
            // this converter produced.
            return lValue.ToUniversalTime();
        }

        #endregion
    }
}
