/*
 * Gives strongly typed, read-only access to the strings and bitmaps of the ActionDontExecute
 * resource set. One shared resource manager is created on first use, and an optional culture
 * override applies to every lookup. Each property fetches its value by key when it is read, not
 * ahead of time. Changing Culture therefore affects later reads but not values already returned to
 * callers.
 */
using System.CodeDom.Compiler;
using System.Drawing;
using System.Globalization;
using System.Resources;


namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ActionDontExecuteResources {
        
        /// <summary>
        /// Cached manager; stays null until the ResourceManager getter first runs, then is reused
        /// by every property.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// While null, GetString and GetObject use the current thread's UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionDontExecuteResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Reads the field once into a local so the null test and the creation act on the
                // same value. The new manager is bound to the base name below and to this class's
                // assembly.
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((temp == null)) {
                    temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionDontExecuteResources", typeof(ActionDontExecuteResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Affects every later lookup made through any property of this class.
                resourceCulture = value;
            }
        }

        internal static string String_ExecuteDescription {
            get {
                // Looked up on every read rather than cached, so the current culture is applied
                // each time.
                return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
            }
        }

        internal static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }

        internal static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap Type_Icon_16x {
            get {
                // GetObject returns null for a missing key, and the cast passes that null through.
                // A stored object of another type makes the cast throw InvalidCastException.
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
