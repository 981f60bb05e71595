using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Converts WinForms images for WPF views.
    /// </summary>
    public static class ImageExtensions
    {
        /// <summary>
        /// A frozen WPF image with the content of the image (as PNG, so transparency is kept).
        /// </summary>
        public static BitmapImage ToBitmapImage(this Image pImage)
        {
            using (var lStream = new MemoryStream())
            {
                pImage.Save(lStream, ImageFormat.Png);
                lStream.Position = 0;

                var lResult = new BitmapImage();
                lResult.BeginInit();
                lResult.CacheOption = BitmapCacheOption.OnLoad;
                lResult.StreamSource = lStream;
                lResult.EndInit();
                lResult.Freeze();
                return lResult;
            }
        }

        /// <summary>
        /// The image as a WPF image source (see <see cref="ToBitmapImage"/>).
        /// </summary>
        public static BitmapSource ToBitmapSource(this Image pImage)
        {
            return pImage.ToBitmapImage();
        }
    }
}
