using System.ComponentModel;

namespace Cysaren.Data
{
  /// <summary>
  /// Shows a boolean property in the property grid as text and offers both values in a drop-down
  /// list; text entered by the user is parsed back into a boolean.
  /// </summary>
  public class BooleanToStringConverter : BooleanConverter
  {
  }
}
