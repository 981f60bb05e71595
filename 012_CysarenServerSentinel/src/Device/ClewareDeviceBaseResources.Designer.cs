using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Cysaren.ServerSentinel.Device
{
    /// <summary>
    /// A strongly-typed resource class for the ClewareDeviceBase resources.
    /// </summary>
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ClewareDeviceBaseResources
    {
        private static ResourceManager mResourceManager;
        private static CultureInfo mCulture;

        internal ClewareDeviceBaseResources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (mResourceManager == null)
                {
                    var dresourceManager = new ResourceManager("Cysaren.ServerSentinel.Device.ClewareDeviceBaseResources", typeof(ClewareDeviceBaseResources).Assembly);
                    mResourceManager = dresourceManager;
                }
                return mResourceManager;
            }
        }

        /// <summary>
        /// Overrides the current thread's UI culture for all resource lookups using this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return mCulture; }
            set { mCulture = value; }
        }

        internal static string Group_DeviceSettings
        {
            get { return ResourceManager.GetString("Group_DeviceSettings", mCulture); }
        }

        internal static string Property_SerialNumber_Description
        {
            get { return ResourceManager.GetString("Property_SerialNumber_Description", mCulture); }
        }

        internal static string Property_SerialNumber_DisplayName
        {
            get { return ResourceManager.GetString("Property_SerialNumber_DisplayName", mCulture); }
        }

        internal static string Validation_SerialNumber_GreaterZero
        {
            get { return ResourceManager.GetString("Validation_SerialNumber_GreaterZero", mCulture); }
        }

        internal static string Validation_SerialNumber_NotNull
        {
            get { return ResourceManager.GetString("Validation_SerialNumber_NotNull", mCulture); }
        }
    }
}
