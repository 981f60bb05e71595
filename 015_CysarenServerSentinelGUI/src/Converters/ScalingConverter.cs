/*
 * Multiplies a double by a positive factor taken from the parameter. For example, a value of 100
 * with the parameter "0.5" gives 50. The conversion works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(double),typeof(double), ParameterType=typeof(double))]
    public class ScalingConverter : IValueConverter
    {
        #region Implementation for IValueConverter

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            double lScaleFactor;
            // The unboxing cast needs a boxed double. An int or a decimal value throws
            // InvalidCastException.
            double lValue = (double)pValue;
            // Parsing with the invariant culture makes "0.5" mean one half whatever the UI culture
            // is.
            lScaleFactor = double.Parse(pParameter.ToString(), CultureInfo.InvariantCulture);

            if (lScaleFactor <= 0)
            {
                throw new ArgumentOutOfRangeException("pParameter", "Value must be greater than zero.");
            }
            return lValue * lScaleFactor;
        }


        public object ConvertBack(object pValue, Type pTargetType, object pParameter,
                                    CultureInfo pCulture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
