using System;
using System.Globalization;
using Cysaren.ServerSentinel.Properties;
using Jam.Utils;

namespace Cysaren.DataModel.Attributes
{
    /// <summary>
    /// Shows a percentage (0 to 100, any numeric type) with up to two decimals and the unit "%".
    /// A missing value, or a value that is not a number (e.g. NaN from a total of zero), shows the
    /// invalid-value text.
    /// </summary>
    public partial class TypeConverterPercentage
    {
        public override FormattedObject FormatObject(
                                                        object pObject
                                                    )
        {
            var formatObject = new FormattedObject();
            double percentage;

            try
            {
                percentage = pObject == null ? double.NaN : System.Convert.ToDouble(pObject, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                percentage = double.NaN;
            }

            if (double.IsNaN(percentage) || double.IsInfinity(percentage))
            {
                formatObject.InvalidString = Resources.INVALID_VALUE_STRING;
                return formatObject;
            }

            formatObject.Value = percentage.ToString("0.##", CultureInfo.CurrentCulture);
            formatObject.UnitString = "%";

            return formatObject;
        }
    }
}
