/*
 * Picks the largest binary size unit that divides a byte count exactly. It returns that unit and
 * remembers the count in that unit, so ConvertBack can rebuild bytes from a chosen unit.
 * ConvertBack relies on the `_value` left by the latest Convert call, so Convert must run first.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ServerSentinel.GUI.UserControls;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions;

public class ByteUnitConverter : IValueConverter {
	private long _value;

	public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		if(pValue == null || pValue is string && string.IsNullOrEmpty((string)pValue)) {
			return SizeUnit.Byte;
		}

		var value = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);

		if(value == 0) {
			_value = value;

			return SizeUnit.Byte;
		}

		// Units are tried from largest to smallest. For example, 3145728 is not a multiple of 1L
		// << 40 or 1L << 30, but equals 3 × (1L << 20), so MB is returned and `_value` becomes 3.
		if(value % (1L << 40) == 0) {
			_value = value / (1L << 40);

			return SizeUnit.TB;
		}

		if(value % (1L << 30) == 0) {
			_value = value / (1L << 30);

			return SizeUnit.GB;
		}

		if(value % (1L << 20) == 0) {
			_value = value / (1L << 20);

			return SizeUnit.MB;
		}

		if(value % (1L << 10) == 0) {
			_value = value / (1L << 10);

			return SizeUnit.KB;
		}

		_value = value;

		return SizeUnit.Byte;
	}

	/// <summary>
	/// Multiplies the remembered count by the size of the selected unit. With `_value` 3 and KB,
	/// the result is 3072.
	/// </summary>
	public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		switch((SizeUnit)pValue) {
			case SizeUnit.Byte:
				return _value;
			case SizeUnit.KB:
				return _value * (1L << 10);
			case SizeUnit.MB:
				return _value * (1L << 20);
			case SizeUnit.GB:
				return _value * (1L << 30);
			case SizeUnit.TB:
				return _value * (1L << 40);
			default:
				throw new InvalidOperationException();
		}
	}
}
