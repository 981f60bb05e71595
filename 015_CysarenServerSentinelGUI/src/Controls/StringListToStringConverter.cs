/*
 * Converts a string of items separated by semicolons or commas into a list of display-name/value
 * pairs, and turns such a list back into a string.
 */
#region using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
    [ValueConversion(typeof(List<string>), typeof(string))]
    public class StringListToStringConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Either separator splits, so "a; b,c" gives pairs for a, b and c. Unlike the pipe
            // converter, this returns a typed List of pairs. A null string gives null.
            var values = ((string)pValue)?.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)?.Select(item => item?.Trim())?.Select(item => new DisplayNameValuePair<string>(item))?.ToList();
            return values ?? null;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) return null;

            var values = pValue as System.Collections.Generic.IEnumerable<object>;

            if (values != null)
            {
                var items = values.ToList();

                // Pair values are taken first, then plain string items, and the combined sequence
                // goes to the ToString extension with "; " as its argument.
                return items.OfType<IDisplayNameValuePair<string>>().Select(item => item.Value).Concat(items.OfType<string>()).ToString("; ");
            }
            
            // Input that is not a sequence of objects passes through unchanged.
            return pValue;
        }

        #endregion
    }
}
