using System;
using System.Globalization;
using System.Linq;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    internal sealed partial class MultiBooleanToBooleanConverter
    {
        /// <summary>
        /// True when every bound value is true; values that are not booleans (e.g. unset bindings) count as false.
        /// </summary>
        public object Convert(object[] pValues, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            return pValues != null && pValues.All(x => x is bool && (bool)x);
        }
    }
}
