/*
 * Selects a slice of a collection for binding. The parameter has the form "skip;take", and either
 * side may be left empty. For example, "2;3" over ten items yields the items at indices 2 to 4,
 * and ";5" yields the first five.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(IEnumerable<>),typeof(IEnumerable<>), ParameterType = typeof(string))]
    public class CollectionRangeSelector : IValueConverter
    {
        #region Implementation of IValueConverter

        public object Convert(
                Object pValue,
                Type pTargetType,
                Object pParameter,
                System.Globalization.CultureInfo pCulture)
        {
            // The cast needs an element type that is a reference type, because IEnumerable
            // covariance does not cover collections of value types.
            IEnumerable<object> lResult = (IEnumerable<object>)pValue;
            // The parameter must contain a semicolon, since the take token is read by index even
            // when it is empty.
            String[] lTokens = ((String)pParameter).Split(';');

            if (lTokens[0].IsNotNullOrEmpty())
                lResult = lResult.Skip(int.Parse(lTokens[0], CultureInfo.InvariantCulture));

            if (lTokens[1].IsNotNullOrEmpty())
                lResult = lResult.Take(int.Parse(lTokens[1], CultureInfo.InvariantCulture));

            // Skip and Take run lazily, so the slice is re-evaluated each time the target
            // enumerates it.
            return lResult;
        }


        public object ConvertBack(
                Object pValue,
                Type pTargetType,
                Object pParameter,
                System.Globalization.CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
