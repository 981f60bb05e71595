/*
 * Conversion is one way only: ConvertBack always throws InvalidOperationException, so
 * multi-bindings using this converter cannot write back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    internal sealed partial class MultiBooleanToBooleanConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object[] ConvertBack(object pValue, Type[] pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }

        #endregion
    }
}
