// Stand-in for the maker's framework, Jam.Utils.StringCollectionEx.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jam.Utils
{
	/// <summary>
	/// A list of strings that is made from, and turned back into, a text with separators.
	/// </summary>
	public class StringCollectionEx : List<string>
	{
		/// <summary>
		/// An empty list; empty entries are left out of <see cref="ToString(string)"/>.
		/// </summary>
		public StringCollectionEx()
		{
			TextStringSplitOptions = StringSplitOptions.RemoveEmptyEntries;
		}

		/// <summary>
		/// The parts of <paramref name="pText"/> between the <paramref name="pSeparators"/>, without empty parts.
		/// </summary>
		public StringCollectionEx(string pText, string[] pSeparators) : this(pText, pSeparators, StringSplitOptions.RemoveEmptyEntries)
		{
		}

		/// <summary>
		/// The parts of <paramref name="pText"/> between the <paramref name="pSeparators"/>; <paramref name="pOptions"/>
		/// says whether empty parts are kept.
		/// </summary>
		public StringCollectionEx(string pText, string[] pSeparators, StringSplitOptions pOptions)
		{
			TextStringSplitOptions = pOptions;
			Separators = pSeparators;
			if (!string.IsNullOrEmpty(pText))
				AddRange(pText.Split(pSeparators, pOptions));
		}

		/// <summary>
		/// Whether empty entries are kept (None) or left out (RemoveEmptyEntries) when the text is split or joined.
		/// </summary>
		public StringSplitOptions TextStringSplitOptions { get; set; }

		/// <summary>
		/// Whether <see cref="Add"/> adds an entry that the list holds already (true by default).
		/// </summary>
		public bool AllowDuplicates { get; set; } = true;

		/// <summary>
		/// Adds <paramref name="pEntry"/>, unless duplicates are not allowed and the list holds it already.
		/// </summary>
		public new void Add(string pEntry)
		{
			if (AllowDuplicates || !Contains(pEntry))
				base.Add(pEntry);
		}

		/// <summary>
		/// The separators a text of entries is split at (those given to the constructor that splits a text).
		/// </summary>
		public string[] Separators { get; set; }

		/// <summary>
		/// Joins the entries with <paramref name="pSeparator"/>; empty entries are left out unless
		/// <see cref="TextStringSplitOptions"/> is None.
		/// </summary>
		public string ToString(string pSeparator)
		{
			IEnumerable<string> lEntries = TextStringSplitOptions == StringSplitOptions.None ? this : this.Where(s => !string.IsNullOrEmpty(s));
			return string.Join(pSeparator, lEntries);
		}
	}
}
