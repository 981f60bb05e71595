/*
 * Turns a sequence of display-name/value pairs that wrap devices into a plain list of the devices,
 * for WPF bindings that need the raw values.
 */
#region using

using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Devices;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
    public class DisplayNameValuePairCollectionConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            var displayValuePair = pValue as System.Collections.Generic.IEnumerable<IDisplayNameValuePair<IDevice>>;

            // Any other input, null included, gives null and not an exception.
            if (!(pValue is System.Collections.Generic.IEnumerable<IDisplayNameValuePair<IDevice>>))
                return null;
            // ToList materialises the projection, so the target gets a filled list and not a
            // deferred query.
            return displayValuePair.Select(item => item.Value).ToList();
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Only source-to-target conversion is supported; a binding that writes back raises
            // NotImplementedException.
            throw new NotImplementedException();
        }

        #endregion
    }
}
