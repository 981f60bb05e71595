using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Jam.ResourceUtils;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// The extension methods this library uses, kept internal: the core (Cysaren.dll) references
    /// this library and has public extensions of the same names in this namespace, which must not
    /// meet these.
    /// </summary>
    internal static class UiExtensions
    {
        #region Strings

        /// <summary>
        /// string.Format with the current culture.
        /// </summary>
        public static string FormatString(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.CurrentCulture, pFormat, pArgs);
        }

        /// <summary>
        /// string.Format with the invariant culture, for texts that are stored, parsed or sent.
        /// </summary>
        public static string FormatStringInv(this string pFormat, params object[] pArgs)
        {
            return string.Format(CultureInfo.InvariantCulture, pFormat, pArgs);
        }

        public static bool IsNullOrEmpty(this string pValue)
        {
            return string.IsNullOrEmpty(pValue);
        }

        public static bool IsNotNullOrEmpty(this string pValue)
        {
            return !string.IsNullOrEmpty(pValue);
        }

        #endregion

        #region Objects and collections

        public static bool IsNull<T>(this T pObject) where T : class
        {
            return pObject == null;
        }

        public static bool IsNotNull<T>(this T pObject) where T : class
        {
            return pObject != null;
        }

        /// <summary>
        /// Adds every item of <paramref name="pItems"/> to <paramref name="pTarget"/> in order.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> pTarget, IEnumerable<T> pItems)
        {
            if (pTarget == null) throw new ArgumentNullException(nameof(pTarget));
            if (pItems == null) return;

            foreach (T item in pItems.ToList())
                pTarget.Add(item);
        }

        /// <summary>
        /// The display name of an enum value from its resource mapping (ResourceClass/ResourceDisplayName).
        /// </summary>
        public static string GetDisplayName(this Enum pValue)
        {
            return ResourceProviderExtensions.GetDisplayName(pValue);
        }

        #endregion

        #region WPF

        /// <summary>
        /// Whether the object is shown in a designer (Visual Studio, Blend) rather than a running program.
        /// </summary>
        public static bool IsInDesignMode(this DependencyObject pObject)
        {
            return DesignerProperties.GetIsInDesignMode(pObject);
        }

        /// <summary>
        /// The first visual descendant of type <typeparamref name="T"/> (depth first) that passes
        /// <paramref name="pPredicate"/>, or null.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject pParent, Func<T, bool> pPredicate = null) where T : DependencyObject
        {
            if (pParent == null)
                return null;

            int count = VisualTreeHelper.GetChildrenCount(pParent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(pParent, i);
                if (child is T match && (pPredicate == null || pPredicate(match)))
                    return match;

                T descendant = child.FindVisualChild(pPredicate);
                if (descendant != null)
                    return descendant;
            }
            return null;
        }

        /// <summary>
        /// A frozen WPF image with the content of the image (as PNG, so transparency is kept).
        /// </summary>
        public static BitmapImage ToBitmapImage(this Image pImage)
        {
            if (pImage == null)
                return null;

            using (var stream = new MemoryStream())
            {
                pImage.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                var result = new BitmapImage();
                result.BeginInit();
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.StreamSource = stream;
                result.EndInit();
                result.Freeze();
                return result;
            }
        }

        /// <summary>
        /// A frozen WPF image of the bitmap; null for null.
        /// </summary>
        public static BitmapSource ToBitmapSource(this Image pImage)
        {
            return pImage.ToBitmapImage();
        }

        /// <summary>
        /// A frozen WPF image of the icon, in its own size; null for null.
        /// </summary>
        public static BitmapSource ToBitmapSource(this Icon pIcon)
        {
            if (pIcon == null)
                return null;

            using (Bitmap bitmap = pIcon.ToBitmap())
            {
                return bitmap.ToBitmapImage();
            }
        }

        #endregion
    }
}
