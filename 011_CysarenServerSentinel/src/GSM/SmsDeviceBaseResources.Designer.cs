using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Cysaren.ServerSentinel.GSM
{
    // ReSharper disable once InconsistentNaming
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    public class SmsDeviceBaseResources
    {
        #region Fields

        private static System.Resources.ResourceManager resourceMan;

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager => resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Jam.ServerSentinel.GSM.SmsDeviceBaseResources", typeof(SmsDeviceBaseResources).Assembly));
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture { get; set; }
        /// <summary>
        ///   Looks up a localized string similar to The remaining credit; each sent message reduces it by the price of the message.
        /// </summary>
        public static string Property_Credit_Description => ResourceManager.GetString("Property_Credit_Description", Culture);
        /// <summary>
        ///   Looks up a localized string similar to Credit.
        /// </summary>
        public static string Property_Credit_DisplayName => ResourceManager.GetString("Property_Credit_DisplayName", Culture);

        #endregion
    }
}
