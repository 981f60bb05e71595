/*
 * Turns an ActionResultTypes value into a small status icon for WPF data binding. The icons are
 * converted once in the static constructor and shared by all converter instances, so Convert only
 * picks a cached BitmapSource and allocates nothing.
 */
using Cysaren.DataModel.Actions;
using System;
using System.Windows.Data;
using System.Windows.Media;
using Cysaren.ExtensionMethods;

namespace Cysaren.ServerSentinel.GUI.ActionLogView
{
   [ValueConversion(typeof(ActionResultTypes), typeof(ImageSource))]
   internal class ActionResultToImageConverter : IValueConverter
   {
      #region Readonly variables
      private static readonly System.Windows.Media.Imaging.BitmapSource imageHintIcon;
      private static readonly System.Windows.Media.Imaging.BitmapSource imageOkIcon;
      private static readonly System.Windows.Media.Imaging.BitmapSource imageWarningIcon;
      private static readonly System.Windows.Media.Imaging.BitmapSource imageErrorIcon;
      private static readonly System.Windows.Media.Imaging.BitmapSource imageCancelledIcon;
      #endregion
     

      #region Class ctor
      /// <summary>
      /// Hint, OK and Cancelled all load status_ok_12x, so those three results show the same icon;
      /// only Warning and Error get their own images.
      /// </summary>
      static ActionResultToImageConverter()
      {
         imageHintIcon = Resources.Images.status_ok_12x.ToBitmapImage();
         imageOkIcon = Resources.Images.status_ok_12x.ToBitmapImage();
         imageWarningIcon = Resources.Images.status_warning_12x.ToBitmapImage();
         imageErrorIcon = Resources.Images.status_error_12x.ToBitmapImage();
         imageCancelledIcon = Resources.Images.status_ok_12x.ToBitmapImage();
      }
      #endregion


      #region IValueConverter members
      public object Convert(object pValue, Type pTargetType, object pParameter,
                            System.Globalization.CultureInfo pCulture)
      {
         // The as-cast yields null for a null input or any object that is not an
         // ActionResultTypes, and the method then returns null, which leaves the bound image
         // empty.
         ActionResultTypes? value = pValue as ActionResultTypes?;
         if (value.HasValue)
         {
            switch (value)
            {
               case ActionResultTypes.Hint:
                  return imageHintIcon;
               case ActionResultTypes.OK:
                  return imageOkIcon;
               case ActionResultTypes.Warning:
                  return imageWarningIcon;
               case ActionResultTypes.Error:
                  return imageErrorIcon;
               case ActionResultTypes.Cancelled:
                  return imageCancelledIcon;
            }
         }

         // Also reached for enum values outside the five listed cases.
         return null;
      }

      public object ConvertBack(object pValue, Type pTargetType, object pParameter,
                                System.Globalization.CultureInfo pCulture)
      {
         // Only source-to-target conversion is supported, so bindings using this converter must be
         // one-way.
         throw new NotSupportedException();
      }
      #endregion
   }
}
