// Stand-in for the maker's framework, Jam.Utils.Converting.
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace Jam.Utils
{
	/// <summary>
	/// Conversions between representations.
	/// </summary>
	public static class Converting
	{
		/// <summary>
		/// Turns HTML into plain text: scripts, styles and comments are dropped, line and block ends
		/// become line breaks, tags are removed, entities decoded and runs of blanks collapsed.
		/// </summary>
		public static string HTMLToTxt(string pHtml)
		{
			if (string.IsNullOrEmpty(pHtml))
				return string.Empty;
			string lText = Regex.Replace(pHtml, @"<(script|style)\b.*?</\1\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
			lText = Regex.Replace(lText, @"<!--.*?-->", string.Empty, RegexOptions.Singleline);
			lText = Regex.Replace(lText, @"\r?\n", " ");
			lText = Regex.Replace(lText, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
			lText = Regex.Replace(lText, @"</(p|div|tr|li|h[1-6]|table|ul|ol)\s*>", "\n", RegexOptions.IgnoreCase);
			lText = Regex.Replace(lText, @"</t[dh]\s*>", "\t", RegexOptions.IgnoreCase);
			lText = Regex.Replace(lText, @"<[^>]*>", string.Empty);
			lText = WebUtility.HtmlDecode(lText);
			lText = Regex.Replace(lText, @"[ \u00A0]{2,}", " ");
			lText = Regex.Replace(lText, @" *\n *", "\n");
			lText = Regex.Replace(lText, @"\n{3,}", "\n\n");
			return lText.Trim().Replace("\n", Environment.NewLine);
		}

		/// <summary>
		/// Converts a number (or its text) of any type to a long, with the invariant culture.
		/// </summary>
		public static long ToInt64(this object pValue)
		{
			return Convert.ToInt64(pValue, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Serializes <paramref name="pObject"/> (which must be serializable) with the binary formatter;
		/// null gives an empty array.
		/// </summary>
		public static byte[] ObjectToByteArray(object pObject)
		{
			if (pObject == null)
				return new byte[0];
			using (var lStream = new MemoryStream())
			{
				new BinaryFormatter().Serialize(lStream, pObject);
				return lStream.ToArray();
			}
		}
	}
}
