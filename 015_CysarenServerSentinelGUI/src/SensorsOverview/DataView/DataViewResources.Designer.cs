namespace Cysaren.ServerSentinel.GUI.SensorsOverview.DataView {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DataViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataViewResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.SensorsOverview.DataView.DataViewResources", typeof(DataViewResources).Assembly);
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
        ///   Looks up a localized string similar to Value.
        /// </summary>
        internal static string AxisYTitle_Numeric {
            get {
                return ResourceManager.GetString("AxisYTitle_Numeric", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Percent.
        /// </summary>
        internal static string AxisYTitle_Percent {
            get {
                return ResourceManager.GetString("AxisYTitle_Percent", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Size [{0}].
        /// </summary>
        internal static string AxisYTitle_Size {
            get {
                return ResourceManager.GetString("AxisYTitle_Size", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Temperature.
        /// </summary>
        internal static string AxisYTitle_Temperature {
            get {
                return ResourceManager.GetString("AxisYTitle_Temperature", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Time [{0}].
        /// </summary>
        internal static string AxisYTitle_Time {
            get {
                return ResourceManager.GetString("AxisYTitle_Time", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Delete sensor data.
        /// </summary>
        internal static string Confirmation_Deletion_Caption {
            get {
                return ResourceManager.GetString("Confirmation_Deletion_Caption", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Do you really want to delete the selected sensor data?.
        /// </summary>
        internal static string Confirmation_Delete_Message {
            get {
                return ResourceManager.GetString("Confirmation_Delete_Message", resourceCulture);
            }
        }
                /// <summary>
        ///   Looks up a localized string similar to Deleting sensor data.
        /// </summary>
        internal static string Progress_Delete_Header {
            get {
                return ResourceManager.GetString("Progress_Delete_Header", resourceCulture);
            }
        }
            }
}
