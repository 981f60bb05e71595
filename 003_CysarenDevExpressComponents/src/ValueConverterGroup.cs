using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.DevExpressComponents
{
    /// <summary>
    /// Chains value converters: Convert runs them in order, each on the result of the one
    /// before; ConvertBack runs them in reverse order. The converter parameter goes to each.
    /// </summary>
    public class ValueConverterGroup : List<IValueConverter>, IValueConverter
    {
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Intermediate steps get object as their target type; only the last one is given the
            // binding's target type.
            object lValue = pValue;
            for (int i = 0; i < Count; i++)
                lValue = this[i].Convert(lValue, i == Count - 1 ? pTargetType : typeof(object), pParameter, pCulture);
            return lValue;
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            object lValue = pValue;
            for (int i = Count - 1; i >= 0; i--)
                lValue = this[i].ConvertBack(lValue, i == 0 ? pTargetType : typeof(object), pParameter, pCulture);
            return lValue;
        }
    }
}
