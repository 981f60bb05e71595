// Stand-in for LumiSoft.Net.IMAP.IMAP_t_SeqSet (LumiSoft.Net is not served): an IMAP sequence set such as
// "1:*" or "2,4:7" (RFC 3501, "sequence-set"), of message sequence numbers or UIDs.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LumiSoft.Net.IMAP
{
	/// <summary>
	/// An IMAP sequence set: ranges of numbers, where "*" stands for the largest number in use.
	/// </summary>
	public class IMAP_t_SeqSet
	{
		#region Constants

		/// <summary>
		/// The value "*" is parsed to.
		/// </summary>
		public const long Largest = long.MaxValue;

		#endregion

		#region Fields

		private readonly List<KeyValuePair<long, long>> mRanges;
		private readonly string mText;

		#endregion

		#region Constructor

		private IMAP_t_SeqSet(string pText, List<KeyValuePair<long, long>> pRanges)
		{
			mText = pText;
			mRanges = pRanges;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The ranges of the set, each as (first, last) with first &lt;= last; "*" is <see cref="Largest"/>.
		/// </summary>
		internal IList<KeyValuePair<long, long>> Ranges
		{
			get { return mRanges.AsReadOnly(); }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Parses a sequence set: comma-separated numbers ("5"), ranges ("2:9", either order) and "*".
		/// </summary>
		/// <exception cref="ArgumentException">The text is not a sequence set.</exception>
		public static IMAP_t_SeqSet Parse(string pValue)
		{
			if (string.IsNullOrWhiteSpace(pValue))
				throw new ArgumentException("A sequence set must not be empty.", "pValue");

			List<KeyValuePair<long, long>> lRanges = new List<KeyValuePair<long, long>>();
			foreach (string lPart in pValue.Trim().Split(','))
			{
				string[] lBounds = lPart.Split(':');
				if (lBounds.Length > 2)
					throw new ArgumentException("Invalid sequence set '" + pValue + "'.", "pValue");

				long lFirst = ParseNumber(lBounds[0], pValue);
				long lLast = lBounds.Length == 2 ? ParseNumber(lBounds[1], pValue) : lFirst;
				lRanges.Add(lFirst <= lLast ? new KeyValuePair<long, long>(lFirst, lLast) : new KeyValuePair<long, long>(lLast, lFirst));
			}
			return new IMAP_t_SeqSet(pValue.Trim(), lRanges);
		}

		public override string ToString()
		{
			return mText;
		}

		#endregion

		#region Private methods

		private static long ParseNumber(string pNumber, string pValue)
		{
			if (pNumber == "*")
				return Largest;

			long lNumber;
			if (!long.TryParse(pNumber, NumberStyles.None, CultureInfo.InvariantCulture, out lNumber) || lNumber < 1)
				throw new ArgumentException("Invalid sequence set '" + pValue + "'.", "pValue");
			return lNumber;
		}

		#endregion
	}
}
