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
    public class GsmDeviceResources
    {
        #region Fields

        private static System.Resources.ResourceManager resourceMan;

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Jam.ServerSentinel.GSM.GsmDeviceResources", typeof(GsmDeviceResources).Assembly));
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture { get; set; }
        public static string Group_GsmModemSettings => ResourceManager.GetString("Group_GsmModemSettings", Culture);
        public static string Property_BaudRate_Description => ResourceManager.GetString("Property_BaudRate_Description", Culture);
        public static string Property_BaudRate_DisplayName => ResourceManager.GetString("Property_BaudRate_DisplayName", Culture);
        public static string Property_ComPort_Description => ResourceManager.GetString("Property_ComPort_Description", Culture);
        public static string Property_ComPort_DisplayName => ResourceManager.GetString("Property_ComPort_DisplayName", Culture);
        public static string Property_Timeout_Description => ResourceManager.GetString("Property_Timeout_Description", Culture);
        public static string Property_Timeout_DisplayName => ResourceManager.GetString("Property_Timeout_DisplayName", Culture);
        public static string QueryCredit_RemainingCredit_Caption => ResourceManager.GetString("QueryCredit_RemainingCredit_Caption", Culture);
        public static string Type_Description => ResourceManager.GetString("Type_Description", Culture);
        public static string Type_DisplayName => ResourceManager.GetString("Type_DisplayName", Culture);
        public static Bitmap Type_Icon_16x => (Bitmap)ResourceManager.GetObject("Type_Icon_16x", Culture);
        public static Bitmap Type_Icon_32x => (Bitmap)ResourceManager.GetObject("Type_Icon_32x", Culture);
        public static Bitmap Type_Icon_48x => (Bitmap)ResourceManager.GetObject("Type_Icon_48x", Culture);
        #endregion
        #region Constructors

        internal GsmDeviceResources()
        {
        }

        #endregion
    }
}
