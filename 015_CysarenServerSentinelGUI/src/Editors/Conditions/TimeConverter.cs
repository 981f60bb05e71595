/*
 * Shows a millisecond value in the largest whole unit of hours, minutes or seconds, with
 * milliseconds as the fallback. It remembers the chosen unit in `_unit` so that ConvertBack can
 * turn an edited number back into milliseconds. ConvertBack depends on the Convert call that ran
 * before it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cysaren.ExtensionMethods;
using Jam.Text;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions;

public class TimeConverter : IValueConverter {
	private TimeUnit _unit;

	public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		if(pValue == null || pValue is string && string.IsNullOrEmpty((string)pValue)) {
			return null;
		}

		var value = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);

		TimeSpan span = TimeSpan.FromMilliseconds(value);

		if(span == TimeSpan.Zero) {
			_unit = TimeUnit.Milliseconds;

			return span.TotalMilliseconds;
		}

		// Coarsest unit first. For example, 90000 ms is 0.025 hours and 1.5 minutes, but exactly
		// 90 seconds, so Seconds and 90 are returned.
		if(!span.TotalHours.HasFraction()) {
			_unit = TimeUnit.Hours;

			return span.TotalHours;
		}

		if(!span.TotalMinutes.HasFraction()) {
			_unit = TimeUnit.Minutes;

			return span.TotalMinutes;
		}

		if(!span.TotalSeconds.HasFraction()) {
			_unit = TimeUnit.Seconds;

			return span.TotalSeconds;
		}

		_unit = TimeUnit.Milliseconds;

		return span.TotalMilliseconds;
	}

	/// <summary>
	/// The edited number is read as a whole long and multiplied by the remembered unit. With
	/// Seconds, 90 becomes 90000.
	/// </summary>
	public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture) {
		long value = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);

		switch(_unit) {
			case TimeUnit.Milliseconds:
				return value;
			case TimeUnit.Seconds:
				return value * 1000;
			case TimeUnit.Minutes:
				return value * 1000 * 60;
			case TimeUnit.Hours:
				return value * 1000 * 60 * 60;
			default:
				throw new InvalidOperationException();
		}
	}
}
