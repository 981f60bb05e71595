/*
 * Closes the generic IList-to-object converter over int and DayOfWeek as two non-generic
 * subclasses that add no members of their own.
 */
#region using

using System;
using System.Windows.Data;

#endregion

namespace Cysaren.ServerSentinel.Converters {
  [ValueConversion(typeof(System.Collections.Generic.IList<int>), typeof(object))]
  public class IListOfIntToObjectConverter : Cysaren.UI.Converters.IListToObjectConverter<int> {
  }

  [ValueConversion(typeof(System.Collections.Generic.IList<DayOfWeek>), typeof(object))]
  public class IListOfDayOfWeekToObjectConverter : Cysaren.UI.Converters.IListToObjectConverter<DayOfWeek> {
  }
}
