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

        /// <summary>
        ///   Looks up a localized string similar to DNS server.
        /// </summary>
        internal static string dnsservername {
            get {
                return ResourceManager.GetString("dnsservername", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Please enter valid IP addresses of DNS servers..
        /// </summary>
        internal static string Setting_DnsServer_NotValid {
            get {
                return ResourceManager.GetString("Setting_DnsServer_NotValid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Servers: {0}, query: {1}, type: {2}.
        /// </summary>
        internal static string Sensor_Information {
            get {
                return ResourceManager.GetString("Sensor_Information", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The DNS query could not be evaluated..
        /// </summary>
        internal static string Sensor_CheckResult_CouldNotEvaluateDNSQuery {
            get {
                return ResourceManager.GetString("Sensor_CheckResult_CouldNotEvaluateDNSQuery", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DNS sensor.
        /// </summary>
        internal static string resMapping_DisplayName {
            get {
                return ResourceManager.GetString("resMapping_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Queries a DNS server..
        /// </summary>
        internal static string resMapping_Description {
            get {
                return ResourceManager.GetString("resMapping_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DnsResMappingIcon16 {
            get {
                object obj = ResourceManager.GetObject("DnsResMappingIcon16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DnsResMappingIcon32 {
            get {
                object obj = ResourceManager.GetObject("DnsResMappingIcon32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DnsResMappingIcon64 {
            get {
                object obj = ResourceManager.GetObject("DnsResMappingIcon64", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Query.
        /// </summary>
        internal static string QueryText {
            get {
                return ResourceManager.GetString("QueryText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The name to look up..
        /// </summary>
        internal static string QueryText_Description {
            get {
                return ResourceManager.GetString("QueryText_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Query type.
        /// </summary>
        internal static string QueryType {
            get {
                return ResourceManager.GetString("QueryType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The type of record to look up..
        /// </summary>
        internal static string QueryType_Description {
            get {
                return ResourceManager.GetString("QueryType_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Servers.
        /// </summary>
        internal static string Servers {
            get {
                return ResourceManager.GetString("Servers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The IP addresses of the DNS servers..
        /// </summary>
        internal static string Servers_Description {
            get {
                return ResourceManager.GetString("Servers_Description", resourceCulture);
            }
        }
    }
}
