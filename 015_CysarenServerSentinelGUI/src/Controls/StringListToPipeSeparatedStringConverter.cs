/*
 * Converts a pipe-separated string in the source into a list of display-name/value pairs for the
 * target, and turns such a list back into a string.
 */
#region using

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class StringListToPipeSeparatedStringConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Empty segments are dropped and each remaining one is trimmed, so "a||b " gives pairs
            // for a and b. A null string gives null.
            var values = ((string)pValue)?.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)?.Select(item => item?.Trim())?.Select(item => new DisplayNameValuePair<string>(item))?.ToList<object>();
            return values ?? null;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            if (pValue == null) return null; 

            var values = pValue as System.Collections.Generic.IEnumerable<object>;

            if (values != null)
            {
                var items = values.ToList();

                // Pair values come first, then plain string items, and the combined sequence goes
                // to the ToString extension with "|" as its argument.
                return items.OfType<IDisplayNameValuePair<string>>().Select(item => item.Value).Concat(items.OfType<string>()).ToString("|");
            }
            
            // Anything that is not a sequence of objects is returned unchanged, and this includes
            // a string, because a sequence of chars does not convert to a sequence of objects.
            return pValue;
        }

        #endregion
    }
}
