namespace Cysaren.ServerSentinel.GUI.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Images {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Images() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.Resources.Images", typeof(Images).Assembly);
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
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap state_activated_12x {
            get {
                object obj = ResourceManager.GetObject("state_activated_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap state_deactivated_12x {
            get {
                object obj = ResourceManager.GetObject("state_deactivated_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap state_paused_12x {
            get {
                object obj = ResourceManager.GetObject("state_paused_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap status_error_12x {
            get {
                object obj = ResourceManager.GetObject("status_error_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap status_ok_12x {
            get {
                object obj = ResourceManager.GetObject("status_ok_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap status_undefined_12x {
            get {
                object obj = ResourceManager.GetObject("status_undefined_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
                /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap status_warning_12x {
            get {
                object obj = ResourceManager.GetObject("status_warning_12x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
            }
}
