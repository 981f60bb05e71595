using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Cysaren.ServerSentinel.Sensors
{
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  internal class XapSensorResources
  {
      private static ResourceManager resourceMan;

      private static CultureInfo resourceCulture;

      #region Constructors

      internal XapSensorResources()
      {
      }
      #endregion

      #region Properties

      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal static ResourceManager ResourceManager
      {
          get
          {
              if (ReferenceEquals( resourceMan, null ))
              {
                  var temp = new ResourceManager("Jam.ServerSentinel.Sensors.XapSensorResources",
                                                 typeof (XapSensorResources).Assembly);
                  resourceMan = temp;
              }

              return resourceMan;
          }
      }
      [EditorBrowsable(EditorBrowsableState.Advanced)]
      internal static CultureInfo Culture
      {
          get { return resourceCulture; }
          set { resourceCulture = value; }
      }

      internal static string Group_SpeedFanSettings
      {
          get { return XapSensorResources.ResourceManager.GetString("Group_SpeedFanSettings", resourceCulture); }
      }
      internal static string Property_Host_Description
      {
          get { return XapSensorResources.ResourceManager.GetString("Property_Host_Description", resourceCulture); }
      }

      internal static string Property_Host_DisplayName
      {
          get { return XapSensorResources.ResourceManager.GetString("Property_Host_DisplayName", resourceCulture); }
      }

      internal static string Property_Result_Description
      {
          get { return XapSensorResources.ResourceManager.GetString("Property_Result_Description", resourceCulture); }
      }

      internal static string Property_Result_DisplayName
      {
          get { return XapSensorResources.ResourceManager.GetString("Property_Result_DisplayName", resourceCulture); }
      }

      internal static string SensorStatus_ERROR
      {
          get { return XapSensorResources.ResourceManager.GetString("SensorStatus_ERROR", resourceCulture); }
      }

      internal static string SensorStatus_OK
      {
          get { return XapSensorResources.ResourceManager.GetString("SensorStatus_OK", resourceCulture); }
      }

      internal static string SensorStatus_WARNING
      {
          get { return XapSensorResources.ResourceManager.GetString("SensorStatus_WARNING", resourceCulture); }
      }

      internal static string Type_Description
      {
          get { return XapSensorResources.ResourceManager.GetString("Type_Description", resourceCulture); }
      }

      internal static string Type_DisplayName
      {
          get { return XapSensorResources.ResourceManager.GetString("Type_DisplayName", resourceCulture); }
      }

      internal static System.Drawing.Bitmap Type_Icon_16x
      {
          get
          {
              object obj = XapSensorResources.ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
              return ((System.Drawing.Bitmap) (obj));
          }
      }

      internal static System.Drawing.Bitmap Type_Icon_32x
      {
          get
          {
              object obj = XapSensorResources.ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
              return ((System.Drawing.Bitmap) (obj));
          }
      }

      internal static System.Drawing.Bitmap Type_Icon_48x
      {
          get
          {
              object obj = XapSensorResources.ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
              return ((System.Drawing.Bitmap) (obj));
          }
      }
      #endregion
  }
}
