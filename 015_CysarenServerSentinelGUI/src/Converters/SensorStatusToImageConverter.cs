/*
 * Maps a SensorStatus to one of three small status icons for one-way bindings, and returns null
 * for anything else. The icons are built once in the static constructor and shared by every
 * instance. Each conversion therefore returns the same bitmap objects rather than loading new
 * ones.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.Converters
{
    [ValueConversion(typeof(SensorStatus), typeof(System.Windows.Media.ImageSource))]
    class SensorStatusToImageConverter : IValueConverter
    {
        /// <summary>
        /// These fields are static readonly, so only the static constructor below assigns them, and
        /// it runs before the class is first used.
        /// </summary>
        private static readonly BitmapSource OkIcon;
        private static readonly BitmapSource WarningIcon;
        private static readonly BitmapSource ErrorIcon;

        public object Convert(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            // Null, or a value that is not a SensorStatus, gives a null nullable and reaches
            // default.
            switch (pValue as SensorStatus?)
            {
                case SensorStatus.OK:
                    return OkIcon;
                case SensorStatus.WARNING:
                    return WarningIcon;
                case SensorStatus.ERROR:
                    return ErrorIcon;
                default:
                    return null;
            }        
        }

        public object ConvertBack(object pValue, Type pTargetType, object pParameter, CultureInfo pCulture)
        {
            throw new NotSupportedException();
        }

        static SensorStatusToImageConverter()
        {
            OkIcon = Resources.Images.status_ok_12x.ToBitmapImage();
            WarningIcon = Resources.Images.status_warning_12x.ToBitmapImage();
            ErrorIcon = Resources.Images.status_error_12x.ToBitmapImage();
        }
    }
}
