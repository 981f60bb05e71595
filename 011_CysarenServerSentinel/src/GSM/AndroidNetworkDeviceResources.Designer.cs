using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Cysaren.ServerSentinel.GSM
{
    // ReSharper disable once InconsistentNaming
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class AndroidNetworkDeviceResources
    {
        #region Fields

        private static System.Resources.ResourceManager resourceMan;

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Jam.ServerSentinel.GSM.AndroidNetworkDeviceResources", typeof(AndroidNetworkDeviceResources).Assembly));
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture { get; set; }
        internal static string Property_Host_Description => ResourceManager.GetString("Property_Host_Description", Culture);
        internal static string Property_Host_DisplayName => ResourceManager.GetString("Property_Host_DisplayName", Culture);
        internal static string Property_Port_Description => ResourceManager.GetString("Property_Port_Description", Culture);
        internal static string Property_Port_DisplayName => ResourceManager.GetString("Property_Port_DisplayName", Culture);
        internal static string Type_Description => ResourceManager.GetString("Type_Description", Culture);
        internal static string Type_DisplayName => ResourceManager.GetString("Type_DisplayName", Culture);
        internal static Bitmap Type_Icon_16x => (Bitmap)ResourceManager.GetObject("Type_Icon_16x", Culture);
        internal static Bitmap Type_Icon_32x => (Bitmap)ResourceManager.GetObject("Type_Icon_32x", Culture);
        internal static Bitmap Type_Icon_48x => (Bitmap)ResourceManager.GetObject("Type_Icon_48x", Culture);
        #endregion
        #region Constructors

        internal AndroidNetworkDeviceResources()
        {
        }

        #endregion
    }
}
