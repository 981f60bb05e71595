/*
 * Turns a bound ByteUnit value into a ByteUnitConverter, so a binding can produce the converter
 * for other bindings; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ServerSentinel.GUI.Converters;

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
  public class SizeUnitConverterFactory : IValueConverter {
    public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
      // A null or non-ByteUnit value falls back to gigabytes.
      var aByteUnit = (pValue as ByteUnit?) ?? ByteUnit.GigaByte;
      return new ByteUnitConverter(aByteUnit);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
      throw new NotImplementedException();
    }
  }
}
