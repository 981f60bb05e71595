// Stand-in for the maker's framework, Jam.Utils.FormattedObject.
using System;

namespace Jam.Utils
{
	/// <summary>
	/// A value formatted for display: the number text, its unit, and the text shown instead when the value is invalid.
	/// </summary>
	public class FormattedObject
	{
		/// <summary>
		/// An empty formatted value.
		/// </summary>
		public FormattedObject()
		{
		}

		/// <summary>
		/// The formatted value <paramref name="pValue"/>, whose unit is of the type <paramref name="pUnitType"/> (null: none).
		/// </summary>
		public FormattedObject(string pValue, Type pUnitType)
		{
			Value = pValue;
			UnitType = pUnitType;
		}

		/// <summary>
		/// The formatted number or text.
		/// </summary>
		public string Value { get; set; }

		/// <summary>
		/// The unit shown after the value, or null.
		/// </summary>
		public string UnitString { get; set; }

		/// <summary>
		/// When set, the value is invalid and this text is shown instead.
		/// </summary>
		public string InvalidString { get; set; }

		/// <summary>
		/// The type of the unit (an enum such as Jam.Text.ByteUnit), or null.
		/// </summary>
		public Type UnitType { get; set; }

		/// <summary>
		/// The index of the unit within <see cref="UnitType"/>.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// The text shown: <see cref="InvalidString"/> when set, else the value followed by its unit.
		/// </summary>
		public override string ToString()
		{
			if (InvalidString != null)
				return InvalidString;
			if (string.IsNullOrEmpty(UnitString))
				return Value ?? string.Empty;
			return (Value ?? string.Empty) + " " + UnitString;
		}
	}
}
