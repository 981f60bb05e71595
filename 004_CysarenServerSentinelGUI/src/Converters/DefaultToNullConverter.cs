/*
 * Hides default values from bindings: Convert returns null for a null input, for any
 * reference-type input, or for a value type equal to its default, and returns the value otherwise;
 * ConvertBack passes values through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Converters
{
	public class DefaultToNullConverter : IValueConverter
	{
		#region Methods

		public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			object obj = pValue;
			Type type;
			if (obj != null)
			{
				type = pValue.GetType();
			}
			else
			{
				type = null;
			}
			Type type2 = type;
			// Example: an int 0 or a bool false becomes null, while an int 5 is returned as is.
			if (type2 == null || !type2.IsValueType || Equals(pValue, Activator.CreateInstance(type2)))
			{
				return null;
			}
			return pValue;
		}

		public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			return pValue;
		}

		#endregion Methods
	}
}
