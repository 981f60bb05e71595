using System;
using System.Collections;
using System.Globalization;

namespace Cysaren.ServerSentinel.Conditions
{
	/// <summary>
	/// Compares texts the way people sort them: runs of digits by their number value ("file2" before
	/// "file10"), everything else case-insensitively in the current culture. Null sorts before any text;
	/// values that are not strings are compared by their invariant text.
	/// </summary>
	public class LogicalComparer : IComparer
	{
		/// <inheritdoc />
		public int Compare(object x, object y)
		{
			return Compare(x as string ?? Convert.ToString(x, CultureInfo.InvariantCulture), y as string ?? Convert.ToString(y, CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Compares <paramref name="x"/> with <paramref name="y"/> in logical order.
		/// </summary>
		public static int Compare(string x, string y)
		{
			if (ReferenceEquals(x, y))
				return 0;
			if (x == null)
				return -1;
			if (y == null)
				return 1;

			int lX = 0, lY = 0;
			while (lX < x.Length && lY < y.Length)
			{
				int lResult;
				if (char.IsDigit(x[lX]) && char.IsDigit(y[lY]))
				{
					int lEndX = SkipDigits(x, lX), lEndY = SkipDigits(y, lY);
					lResult = CompareNumbers(x.Substring(lX, lEndX - lX), y.Substring(lY, lEndY - lY));
					lX = lEndX;
					lY = lEndY;
				}
				else
				{
					int lEndX = SkipText(x, lX), lEndY = SkipText(y, lY);
					lResult = string.Compare(x.Substring(lX, lEndX - lX), y.Substring(lY, lEndY - lY), StringComparison.CurrentCultureIgnoreCase);
					lX = lEndX;
					lY = lEndY;
				}
				if (lResult != 0)
					return lResult;
			}
			// The shorter text (the one with parts left over on the other side) comes first.
			return (x.Length - lX).CompareTo(y.Length - lY);
		}

		private static int SkipDigits(string pText, int pIndex)
		{
			while (pIndex < pText.Length && char.IsDigit(pText[pIndex]))
				pIndex++;
			return pIndex;
		}

		private static int SkipText(string pText, int pIndex)
		{
			while (pIndex < pText.Length && !char.IsDigit(pText[pIndex]))
				pIndex++;
			return pIndex;
		}

		/// <summary>
		/// Compares two runs of digits by value; equal values with more leading zeros come later.
		/// </summary>
		private static int CompareNumbers(string pX, string pY)
		{
			string lX = pX.TrimStart('0'), lY = pY.TrimStart('0');
			if (lX.Length != lY.Length)
				return lX.Length.CompareTo(lY.Length);
			int lResult = string.CompareOrdinal(lX, lY);
			return lResult != 0 ? lResult : pX.Length.CompareTo(pY.Length);
		}
	}
}
