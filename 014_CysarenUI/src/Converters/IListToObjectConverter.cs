using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cysaren.ExtensionMethods;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// IListToObjectConverter is a <see cref="IValueConverter"/> that passes an object through and
	/// converts it back to an <c>IEnumerable&lt;T&gt;</c>.
	/// </summary>
	/// <typeparam name="T">
	/// The type to create and convert to the object.
	/// </typeparam>
	public class IListToObjectConverter<T> : IValueConverter
	{
		#region IValueConverter Members

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value produced by the binding source.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter pParameter to use.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter.
        /// </param>
        ///
        /// <returns>
        /// A converted value.
        /// </returns>
        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) 
		{
			// The forward direction passes the value through unchanged; only ConvertBack reshapes
			// it.
			return pValue;
		}

        /// <summary>
        /// Converts a value.
        /// </summary>
        ///
        /// <param name="pValue">
        /// The value that is produced by the binding target.
        /// </param>
        /// <param name="pTargetType">
        /// The type to convert to.
        /// </param>
        /// <param name="pParameter">
        /// The converter <paramref name="pParameter" />.
        /// </param>
        /// <param name="pCulture">
        /// The culture to use in the converter.
        /// </param>
        ///
        /// <returns>
        /// A converted value.
        /// </returns>
        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) 
		{
			// A null target value gives a null source value rather than an empty list.
			if (pValue.IsNull())
			{
				return null;
            }
			// A value that already implements IEnumerable<T> is returned as it is, not copied.
			if (pValue as IEnumerable<T> is IEnumerable<T> values && values.IsNotNull())
			{
				return values;
            }
			// Because of covariance, any sequence of reference types matches here; Cast<T> then
			// throws InvalidCastException at ToList if an element is not a T.
			if (pValue is IEnumerable<object> objects && objects.IsNotNull())
			{
				// ToList copies the elements, so later changes to the target collection are not
				// seen by the source.
				return objects.Cast<T>().ToList();
            }
			// Any other value, such as a sequence of value types that is not IEnumerable<T>, ends
			// in an ArgumentException whose parameter name holds the value's text.
			throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Cannot convert to IEnumerable<{0}>.", typeof(T).Name), pValue.ToString());
		}
		#endregion
	}
}
