/*
 * Turns a bound TimeUnit value into a TimeUnitConverter, so a binding can produce the converter
 * for other bindings; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ServerSentinel.GUI.Converters;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
  public class TimeUnitConverterFactory : IValueConverter {
    public object Convert(object pValue, Type pTargetType, object pArameter, CultureInfo pCulture) {
      // A null or non-TimeUnit value falls back to seconds.
      var aTimeUnit = (pValue as TimeUnit?) ?? TimeUnit.Seconds;
      return new TimeUnitConverter(aTimeUnit);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
