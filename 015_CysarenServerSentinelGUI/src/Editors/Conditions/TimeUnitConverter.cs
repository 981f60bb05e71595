/*
 * Returns the largest whole time unit for a millisecond value and remembers the count in that unit
 * in `_value`. ConvertBack turns a selected unit back into milliseconds using that count, so
 * Convert must run before ConvertBack for the result to match.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ExtensionMethods;
using Jam.Text;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions;

public class TimeUnitConverter : IValueConverter {
	private long _value;

	public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		if(pValue == null || pValue is string && string.IsNullOrEmpty((string)pValue)) {
			return TimeUnit.Milliseconds;
		}

		var value = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);

		TimeSpan span = TimeSpan.FromMilliseconds(value);

		if(span == TimeSpan.Zero) {
			_value = value;

			return TimeUnit.Milliseconds;
		}

		if(!span.TotalHours.HasFraction()) {
			// Converting to long is exact here because TotalHours has no fraction. For example,
			// 7200000 ms gives 2.
			_value = (long)(span.TotalHours);

			return TimeUnit.Hours;
		}

		if(!span.TotalMinutes.HasFraction()) {
			_value = (long)(span.TotalMinutes);

			return TimeUnit.Minutes;
		}

		if(!span.TotalSeconds.HasFraction()) {
			_value = (long)(span.TotalSeconds);

			return TimeUnit.Seconds;
		}

		_value = value;

		return TimeUnit.Milliseconds;
	}

	/// <summary>
	/// Multiplies the remembered count by the selected unit's length in milliseconds. With `_value`
	/// 2 and Minutes, the result is 120000.
	/// </summary>
	public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		switch((TimeUnit)pValue) {
			case TimeUnit.Milliseconds:
				return _value;
			case TimeUnit.Seconds:
				return _value * 1000;
			case TimeUnit.Minutes:
				return _value * 1000 * 60;
			case TimeUnit.Hours:
				return _value * 1000 * 60 * 60;
			default:
				throw new InvalidOperationException();
		}
	}
}
