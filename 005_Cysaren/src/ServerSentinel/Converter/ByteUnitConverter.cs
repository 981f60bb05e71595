/*
 * Formats a numeric value as a byte size from the shared Settings.ByteFormattingOptions, letting
 * the formatter choose the unit or forcing one chosen by index.
 */
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Configuration;
using Jam.Utils;
using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Converter {

  public class ByteUnitConverter : BaseFormattedTypeConverter {

    public override FormattedObject FormatObject(object pObject) {
      // Convert.ToInt64 with the invariant culture accepts numbers or numeric strings; a
      // fractional double is rounded to a whole byte count.
      return UnitFormatter.FormatByte(Convert.ToInt64(pObject, CultureInfo.InvariantCulture), Settings.ByteFormattingOptions);
    }

    public override FormattedObject FormatObject(object pObject, int pUnitIndex) {

      var formattingOptions = Settings.ByteFormattingOptions;
      // UnitOnly mode and TargetUnit fix the output unit; pUnitIndex is cast directly, so it must
      // match a ByteUnit value.
      formattingOptions.Mode = Jam.Text.FormattingMode.UnitOnly;
      formattingOptions.TargetUnit = (Jam.Text.ByteUnit)pUnitIndex;

      return UnitFormatter.FormatByte(Convert.ToInt64(pObject, CultureInfo.InvariantCulture), formattingOptions);
    }
  }
}
