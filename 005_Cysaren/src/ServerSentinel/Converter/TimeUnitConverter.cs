/*
 * Formats a numeric value as a duration from the shared Settings.TimeFormattingOptions, letting
 * the formatter choose the unit or forcing one chosen by index.
 */
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Configuration;
using Jam.Utils;
using System;
using System.Globalization;

namespace Cysaren.ServerSentinel.Converter {

  public class TimeUnitConverter : BaseFormattedTypeConverter {

    public override FormattedObject FormatObject(object pObject) {
      // Convert.ToInt64 with the invariant culture accepts numbers or numeric strings; a
      // fractional double is rounded first.
      return UnitFormatter.FormatTime(Convert.ToInt64(pObject, CultureInfo.InvariantCulture), Settings.TimeFormattingOptions);
    }

    public override FormattedObject FormatObject(object pObject, int pUnitIndex) {

      var formattingOptions = Settings.TimeFormattingOptions;
      // pUnitIndex is cast directly to TimeUnit, so it must match that enum's values; UnitOnly
      // then fixes the output unit.
      formattingOptions.TargetUnit = (Jam.Text.TimeUnit)pUnitIndex;
      formattingOptions.Mode = Jam.Text.FormattingMode.UnitOnly;

      return UnitFormatter.FormatTime(Convert.ToInt64(pObject, CultureInfo.InvariantCulture), formattingOptions);
    }
  }
}
