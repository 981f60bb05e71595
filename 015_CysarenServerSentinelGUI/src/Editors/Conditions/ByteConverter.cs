/*
 * Converts a byte count to the largest of TB, GB, MB, KB or bytes that divides it exactly and
 * remembers that unit in the instance, so that ConvertBack can multiply the edited number back to
 * bytes. Convert therefore has to run before ConvertBack, and bindings that share one converter
 * instance share the remembered unit.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
	public class ByteConverter : IValueConverter {
		#region Methods (2)

		// Public Methods (2) 

		public object Convert(
				object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
		{
			if (pValue == null) {
				return null;
			}

			if (pValue is String) {
				String input = (String)pValue;
				if (String.IsNullOrEmpty(input)) {
					return null;
				}
			}

			// For example, 3145728 is not a multiple of 1024^3 but is a multiple of 1024^2, so the
			// unit becomes MB and 3 is returned; 1536 is not a multiple of 1024, so it stays 1536
			// bytes.
			Int64 longValue = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);

			// Zero is handled first because it divides evenly by every unit and would otherwise be
			// shown as 0 TB.
			if (longValue == 0) {
				this.sizeUnit = GUI.UserControls.SizeUnit.Byte;
				return 0;
			}
			else if (longValue % (1024L * 1024L * 1024L * 1024L) == 0) {
				this.sizeUnit = GUI.UserControls.SizeUnit.TB;
				return longValue / (1024L * 1024L * 1024L * 1024L);
			}
			else if (longValue % (1024L * 1024L * 1024L) == 0) {
				this.sizeUnit = GUI.UserControls.SizeUnit.GB;
				return longValue / (1024L * 1024L * 1024L);
			}
			else if (longValue % (1024L * 1024L) == 0) {
				this.sizeUnit = GUI.UserControls.SizeUnit.MB;
				return longValue / (1024L * 1024L);
			}
			else if (longValue % 1024L == 0) {
				this.sizeUnit = GUI.UserControls.SizeUnit.KB;
				return longValue / 1024L;
			}
			this.sizeUnit = GUI.UserControls.SizeUnit.Byte;
			return longValue;
		} // Convert
			// ========================================================================

		public object ConvertBack(
				object pValue, Type pTargetType, object pParameter,
				CultureInfo pCulture)
		{
			Int64 longValue = System.Convert.ToInt64(pValue, NumberFormatInfo.InvariantInfo);


			// Uses the unit chosen by the last Convert call; entering 3 while that unit is MB
			// yields 3145728.
			switch (this.sizeUnit) {
			case GUI.UserControls.SizeUnit.Byte:
				return longValue;
			case GUI.UserControls.SizeUnit.KB:
				return longValue * 1024L;
			case GUI.UserControls.SizeUnit.MB:
				return longValue * 1024L * 1024L;
			case GUI.UserControls.SizeUnit.GB:
				return longValue * 1024L * 1024L * 1024L;
			case GUI.UserControls.SizeUnit.TB:
				return longValue * 1024L * 1024L * 1024L * 1024L;
			default:
				throw new InvalidOperationException();
			}
		} // ConvertBack
		#endregion Methods

		// Private Fields (1) 

		private GUI.UserControls.SizeUnit sizeUnit;
	}
}
