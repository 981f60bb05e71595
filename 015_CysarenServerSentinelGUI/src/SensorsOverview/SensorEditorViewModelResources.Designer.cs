namespace Cysaren.ServerSentinel.GUI.SensorsOverview {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SensorEditorViewModelResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SensorEditorViewModelResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.SensorsOverview.SensorEditorViewModelResources", typeof(SensorEditorViewModelResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Saving the sensor failed.
        /// </summary>
        internal static string Notification_SaveFailed_Caption {
            get {
                return ResourceManager.GetString("Notification_SaveFailed_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Testing the sensor failed.
        /// </summary>
        internal static string Notification_TestFailed_Caption {
            get {
                return ResourceManager.GetString("Notification_TestFailed_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to The sensor could not be tested: {0}.
        /// </summary>
        internal static string Notification_TestFailed_Message {
            get {
                return ResourceManager.GetString("Notification_TestFailed_Message", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Testing the sensor.
        /// </summary>
        internal static string Progress_Test_Header {
            get {
                return ResourceManager.GetString("Progress_Test_Header", resourceCulture);
            }
        }
            }
}
