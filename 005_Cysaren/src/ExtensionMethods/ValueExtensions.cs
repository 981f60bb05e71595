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
