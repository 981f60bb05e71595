namespace Cysaren.ServerSentinel.Sensors {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DNSSensorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DNSSensorResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Sensors.DNSSensorResources", typeof(DNSSensorResources).Assembly);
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
                resourceCulture = value;
            }
        }

        internal static string DNSSensor_ClassDescription {
            get {
                return ResourceManager.GetString("DNSSensor_ClassDescription", resourceCulture);
            }
        }

        internal static string DNSSensor_ClassDisplayName {
            get {
                return ResourceManager.GetString("DNSSensor_ClassDisplayName", resourceCulture);
            }
        }

        internal static string DNSSensor_GroupDNS {
            get {
                return ResourceManager.GetString("DNSSensor_GroupDNS", resourceCulture);
            }
        }

        internal static string DNSSensor_GroupNetwork {
            get {
                return ResourceManager.GetString("DNSSensor_GroupNetwork", resourceCulture);
            }
        }

        internal static string DNSSensor_Hostname_Description {
            get {
                return ResourceManager.GetString("DNSSensor_Hostname_Description", resourceCulture);
            }
        }

        internal static string DNSSensor_Hostname_DisplayName {
            get {
                return ResourceManager.GetString("DNSSensor_Hostname_DisplayName", resourceCulture);
            }
        }

        internal static string DNSSensor_Port_Description {
            get {
                return ResourceManager.GetString("DNSSensor_Port_Description", resourceCulture);
            }
        }

        internal static string DNSSensor_Port_DisplayName {
            get {
                return ResourceManager.GetString("DNSSensor_Port_DisplayName", resourceCulture);
            }
        }

        internal static string DNSSensorDescription {
            get {
                return ResourceManager.GetString("DNSSensorDescription", resourceCulture);
            }
        }

        internal static string DNSSensorDisplayName {
            get {
                return ResourceManager.GetString("DNSSensorDisplayName", resourceCulture);
            }
        }

        internal static string DNSSensorError {
            get {
                return ResourceManager.GetString("DNSSensorError", resourceCulture);
            }
        }

        internal static string DNSSensorHostNotFound {
            get {
                return ResourceManager.GetString("DNSSensorHostNotFound", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap DNSSensorIcon {
            get {
                object obj = ResourceManager.GetObject("DNSSensorIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DNSSensorIconExtraBig {
            get {
                object obj = ResourceManager.GetObject("DNSSensorIconExtraBig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DNSSensorIconOnlyIcon {
            get {
                object obj = ResourceManager.GetObject("DNSSensorIconOnlyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
