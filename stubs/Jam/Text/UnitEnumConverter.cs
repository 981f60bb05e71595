// Stand-in for the maker's framework: the type converter of Jam.Text.ByteUnit and Jam.Text.TimeUnit,
// which also reads the units' symbols and names (the product's settings store e.g. "MB", "Bytes", "ms").
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Jam.Text
{
	/// <summary>
	/// Converts a unit enum from its member name or from the unit's symbol or name.
	/// </summary>
	internal sealed class UnitEnumConverter : EnumConverter
	{
		private static readonly Dictionary<string, object> cAliases = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
		{
			{ "B", ByteUnit.Byte }, { "Bytes", ByteUnit.Byte },
			{ "KB", ByteUnit.KiloByte }, { "KiB", ByteUnit.KiloByte }, { "KiloBytes", ByteUnit.KiloByte },
			{ "MB", ByteUnit.MegaByte }, { "MiB", ByteUnit.MegaByte }, { "MegaBytes", ByteUnit.MegaByte },
			{ "GB", ByteUnit.GigaByte }, { "GiB", ByteUnit.GigaByte }, { "GigaBytes", ByteUnit.GigaByte },
			{ "TB", ByteUnit.TeraByte }, { "TiB", ByteUnit.TeraByte }, { "TeraBytes", ByteUnit.TeraByte },
			{ "ms", TimeUnit.Milliseconds }, { "Millisecond", TimeUnit.Milliseconds },
			{ "s", TimeUnit.Seconds }, { "sec", TimeUnit.Seconds }, { "Second", TimeUnit.Seconds },
			{ "min", TimeUnit.Minutes }, { "Minute", TimeUnit.Minutes },
			{ "h", TimeUnit.Hours }, { "Hour", TimeUnit.Hours },
			{ "d", TimeUnit.Days }, { "Day", TimeUnit.Days }
		};

		public UnitEnumConverter(Type pType) : base(pType)
		{
		}

		/// <summary>
		/// Reads a member name (any case) or a symbol or name of the unit.
		/// </summary>
		public override object ConvertFrom(ITypeDescriptorContext pContext, CultureInfo pCulture, object pValue)
		{
			var lText = pValue as string;
			if (lText != null)
			{
				lText = lText.Trim();
				object lUnit;
				if (cAliases.TryGetValue(lText, out lUnit) && lUnit.GetType() == EnumType)
					return lUnit;
				foreach (string lName in Enum.GetNames(EnumType))
					if (string.Equals(lName, lText, StringComparison.OrdinalIgnoreCase))
						return Enum.Parse(EnumType, lName);
			}
			return base.ConvertFrom(pContext, pCulture, pValue);
		}
	}
}
