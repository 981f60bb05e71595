/*
 * Public strongly typed accessors for the ActionDontSave resource set. One lazily created resource
 * manager is shared by all members, and a settable culture is used for every lookup. Properties
 * return the type's description, display name, an execute description string and three bitmap
 * icons, fetched by key on each read rather than cached. The constructor is internal, so other
 * assemblies use only the static members.
 */
using System.CodeDom.Compiler;
using System.Drawing;
using System.Globalization;
using System.Resources;


namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionDontSaveResources {
        
        /// <summary>
        /// Null until the ResourceManager getter first runs; afterwards the same instance is
        /// returned.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Left null, lookups fall back to the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionDontSaveResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Builds the manager from the base name and this class's assembly only when none
                // is cached yet.
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((temp == null)) {
                    temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionDontSaveResources", typeof(ActionDontSaveResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            // Changes the culture for all later lookups through every property of the class.
            set {
                resourceCulture = value;
            }
        }
        
        public static string String_ExecuteDescription {
            get {
                return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
            }
        }
        
        public static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }
        
        public static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                // A missing key yields null, while an entry of another type throws
                // InvalidCastException at the cast.
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
