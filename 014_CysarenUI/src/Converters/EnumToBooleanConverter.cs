using System;
using System.Windows.Data;

namespace Cysaren.UI.Converters
{
	/// <summary>
	/// EnumToBooleanConverter is an <see cref="IValueConverter"/> that converts from an enum member
	/// name to a <see cref="Boolean"/> value and the reverse.
	/// </summary>
	[ValueConversion(typeof(Enum), typeof(Boolean))]
	public class EnumToBooleanConverter : IValueConverter
	{
		#region IValueConverter Members

		/// <summary>
		/// Converts a <see cref="System.Enum"/> value to a <see cref="Boolean"/>.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value produced by the binding source.
		/// </param>
		/// <param name="pTargetType">
		/// The requested type for the binding target.
		/// </param>
		/// <param name="pParameter">
		/// The converter <paramref name="pParameter"/>. This must be the member name of the enum.
		/// </param>
		/// <param name="pCulture">
		/// The culture information.
		/// </param>
		///
		/// <returns>
		/// The <c>Boolean</c> equivalent of the enum member name passed.
		/// </returns>
		public object Convert(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
			// The result is true only when the bound value equals the parameter, which may be
			// the enum member itself or its name as a string.
			object lParameter = pParameter;
			if (pValue is Enum && pParameter is string)
				lParameter = Enum.Parse(pValue.GetType(), (string)pParameter);
			return object.Equals(pValue, lParameter);
		}

		/// <summary>
		/// Converts a <see cref="Boolean"/> value to a the member name of a
		/// <see cref="System.Enum"/>.
		/// </summary>
		///
		/// <param name="pValue">
		/// The value that is produced by the binding target.
		/// </param>
		/// <param name="pTargetType">
		/// The type to convert to.
		/// </param>
		/// <param name="pParameter">
		/// The converter <paramref name="pParameter"/>. This must be the member name of the enum.
		/// </param>
		/// <param name="pCulture">
		/// The culture information.
		/// </param>
		///
		/// <returns>
		/// The <see cref="System.Enum"/> member equivalent of the <c>Boolean</c> value.
		/// </returns>
		public object ConvertBack(object pValue, Type pTargetType, object pParameter, System.Globalization.CultureInfo pCulture)
		{
            // Only a checked state writes the member given by the parameter back; an unchecked
            // state returns Binding.DoNothing so the source keeps the member chosen by the other
            // button of a radio group.
            Type lEnumType = Nullable.GetUnderlyingType(pTargetType) ?? pTargetType;
            if (object.Equals(pValue, true) && pParameter is string && lEnumType.IsEnum)
                return Enum.Parse(lEnumType, (string)pParameter);
            return object.Equals(pValue, true) ? pParameter : Binding.DoNothing;
		}
		#endregion
	}
}
