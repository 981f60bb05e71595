using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Extensions to numbers, XML readers and images
    /// </summary>
    public static class ValueExtensions
    {
        /// <summary>
        /// True when the value is below pMinimum or above pMaximum.
        /// </summary>
        public static bool NotInRange(this int pValue, int pMinimum, int pMaximum)
        {
            return pValue < pMinimum || pValue > pMaximum;
        }

        /// <summary>
        /// True when the value is not a whole number.
        /// </summary>
        public static bool HasFraction(this double pValue)
        {
            return Math.Abs(pValue - Math.Truncate(pValue)) > double.Epsilon;
        }

        /// <summary>
        /// The time span as text of at most pMaxUnits units, largest first, leaving out units that are
        /// zero: "1 hour 30 minutes", or abbreviated "1h 30min"; milliseconds only when asked for.
        /// </summary>
        public static string ToString(this TimeSpan pValue, int pMaxUnits, bool pAbbreviate, bool pIncludeMilliseconds)
        {
            var lUnits = new[]
            {
                Tuple.Create(pValue.Days, "day", "d"), Tuple.Create(pValue.Hours, "hour", "h"),
                Tuple.Create(pValue.Minutes, "minute", "min"), Tuple.Create(pValue.Seconds, "second", "s"),
                Tuple.Create(pIncludeMilliseconds ? pValue.Milliseconds : 0, "millisecond", "ms")
            };
            var lParts = new System.Collections.Generic.List<string>();
            foreach (var lUnit in lUnits)
            {
                if (lUnit.Item1 == 0 || lParts.Count >= pMaxUnits)
                    continue;
                int lAmount = Math.Abs(lUnit.Item1);
                lParts.Add(pAbbreviate ? lAmount + lUnit.Item3 : lAmount + " " + lUnit.Item2 + (lAmount == 1 ? "" : "s"));
            }
            if (lParts.Count == 0)
                lParts.Add(pAbbreviate ? "0" + (pIncludeMilliseconds ? "ms" : "s") : "0 " + (pIncludeMilliseconds ? "milliseconds" : "seconds"));
            return (pValue < TimeSpan.Zero ? "-" : "") + string.Join(" ", lParts);
        }

        /// <summary>
        /// Reads the start tag of the current element. Returns false for an empty element
        /// (&lt;x/&gt;), which is consumed as a whole, so the caller reads children and an end tag
        /// only when true is returned.
        /// </summary>
        public static bool ReadStartElementEX(this XmlReader pReader)
        {
            pReader.MoveToContent();
            if (pReader.IsEmptyElement)
            {
                pReader.Read();
                return false;
            }

            pReader.ReadStartElement();
            pReader.MoveToContent();
            return true;
        }

        /// <summary>
        /// A square copy of the image with the given edge length, scaled with high quality.
        /// </summary>
        public static Bitmap ResizeImage(this Image pImage, int pSize)
        {
            var lResult = new Bitmap(pSize, pSize);
            using (var lGraphics = Graphics.FromImage(lResult))
            {
                lGraphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                lGraphics.DrawImage(pImage, 0, 0, pSize, pSize);
            }
            return lResult;
        }
    }
}
