using System;
using System.Collections.Generic;

namespace MibCompiler
{
	/// <summary>
	/// Orders dotted object identifiers arc by arc as numbers, so "1.3.6.1.2" sorts before
	/// "1.3.6.1.10" and a prefix sorts before its descendants. Arcs that are not numbers are
	/// compared as text.
	/// </summary>
	[Serializable]
	public class OidComparer : IComparer<string>
	{
		/// <summary>
		/// Compares two object identifiers.
		/// </summary>
		/// <returns>Less than zero when <paramref name="x"/> comes first, zero when equal, more than zero otherwise.</returns>
		public int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y))
			{
				return 0;
			}
			if (x == null)
			{
				return -1;
			}
			if (y == null)
			{
				return 1;
			}
			string[] xArcs = x.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			string[] yArcs = y.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			int count = Math.Min(xArcs.Length, yArcs.Length);
			for (int i = 0; i < count; i++)
			{
				ulong xValue, yValue;
				int result;
				if (ulong.TryParse(xArcs[i], out xValue) && ulong.TryParse(yArcs[i], out yValue))
				{
					result = xValue.CompareTo(yValue);
				}
				else
				{
					result = string.CompareOrdinal(xArcs[i], yArcs[i]);
				}
				if (result != 0)
				{
					return result;
				}
			}
			return xArcs.Length.CompareTo(yArcs.Length);
		}
	}
}
