// Stand-in for the maker's framework, the IEnumerable extensions of Jam.Collections.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Jam.Collections
{
	/// <summary>
	/// Extensions of sequences.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Joins the items with <paramref name="pSeparator"/>; an item that is IFormattable is formatted with
		/// <paramref name="pFormat"/> (null: its default format) in the current culture.
		/// </summary>
		public static string ToString<T>(this IEnumerable<T> pItems, string pSeparator, string pFormat)
		{
			if (pItems == null)
				return string.Empty;
			return string.Join(pSeparator, pItems.Select(i =>
			{
				var lFormattable = i as IFormattable;
				return lFormattable != null ? lFormattable.ToString(pFormat, CultureInfo.CurrentCulture) : Convert.ToString(i, CultureInfo.CurrentCulture);
			}));
		}
	}
}
