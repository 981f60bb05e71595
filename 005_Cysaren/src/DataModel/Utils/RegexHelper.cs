using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Cysaren.DataModel.Utils
{
	/// <summary>
	/// RegexHelper is a utility class that provides support for regular expression operations.
	/// </summary>
	public static class RegexHelper
	{
		private static Regex m_StdNumericRgx
		{
			get
			{
				// Lazy creation is not synchronised; two threads may each build a Regex, but
				// either instance works.
				if (s_StdNumericRgx == null)
					s_StdNumericRgx = new Regex (@"[0-9]+[\.]?[0-9]*", RegexOptions.Compiled);

				return s_StdNumericRgx;
			}
		}

		/// <summary>
		/// Attempts to parse a double from <paramref name="pValue"/>; returns null if unsuccessful.
		/// </summary>
		/// <param name="pValue"></param>
		public static double? GetNumericValue (string pValue)
		{
			// Passing null throws ArgumentNullException from Regex.Matches.
			MatchCollection lMatches = m_StdNumericRgx.Matches (pValue);

			double i;

			// if we have a match...
			if (lMatches.Count > 0)
			{
				// TryParse uses the current culture, so where the decimal separator is a comma a
				// match such as "1.5" may not parse as intended.
				if(double.TryParse (lMatches [0].Value, out i))
					return i;
			}
			
			return null;
		}

		/// <summary>
		/// Returns true if the specified key code represents a number, false if otherwise.
		/// </summary>
		/// <param name="pKeyCode"></param>
		public static bool IsKeyNumeric (Keys pKeyCode)
		{
			// Matches the enum name, so D0 to D9 and NumPad0 to NumPad9 pass, but so do other key
			// names that contain a digit, such as F1 to F12.
			var lTestRgx = new Regex("[0-9]");
			bool lResult = lTestRgx.IsMatch(pKeyCode.ToString());
			
			if (lResult) 
				return true;
			
			// don't proceed if is character
			if (pKeyCode == Keys.Back ||
				pKeyCode == Keys.Delete ||
				(pKeyCode.Equals (Keys.Decimal)) ||
				pKeyCode == Keys.Right ||
				pKeyCode == Keys.Left ||
				pKeyCode == Keys.Return ||
				(pKeyCode.Equals (Keys.Oemcomma)) ||
				pKeyCode.Equals (Keys.OemPeriod))
			{
				return true;
			}
			
			return false;
		}
		
		static Regex s_StdNumericRgx;
	}
}
