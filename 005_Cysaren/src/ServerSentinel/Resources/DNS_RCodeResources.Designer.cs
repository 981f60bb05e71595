namespace Cysaren.ServerSentinel.Resources {
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class DNS_RCodeResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DNS_RCodeResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                global::System.Resources.ResourceManager temp = resourceMan;
                if ((temp == null)) {
                    temp = new global::System.Resources.ResourceManager(global::pg.ihs(88036), typeof(DNS_RCodeResources).Assembly);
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
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString(global::pg.ihs(87956), resourceCulture);
            }
        }
        
        internal static string NoError {
            get {
                return ResourceManager.GetString(global::pg.ihs(87986), resourceCulture);
            }
        }
        
        internal static string FormatError {
            get {
                return ResourceManager.GetString(global::pg.ihs(87899), resourceCulture);
            }
        }
        
        internal static string ServerFailure {
            get {
                return ResourceManager.GetString(global::pg.ihs(87918), resourceCulture);
            }
        }
        
        internal static string DomainNotExists {
            get {
                return ResourceManager.GetString(global::pg.ihs(87818), resourceCulture);
            }
        }
        
        internal static string FunctionNotImplemented {
            get {
                return ResourceManager.GetString(global::pg.ihs(87838), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Format error.
        /// </summary>
        internal static string FORMAT_ERROR {
            get {
                return ResourceManager.GetString("FORMAT_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name error.
        /// </summary>
        internal static string NAME_ERROR {
            get {
                return ResourceManager.GetString("NAME_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Not implemented.
        /// </summary>
        internal static string NOT_IMPLEMENTED {
            get {
                return ResourceManager.GetString("NOT_IMPLEMENTED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No error.
        /// </summary>
        internal static string NO_ERROR {
            get {
                return ResourceManager.GetString("NO_ERROR", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Refused.
        /// </summary>
        internal static string REFUSED {
            get {
                return ResourceManager.GetString("REFUSED", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Server failure.
        /// </summary>
        internal static string SERVER_FAILURE {
            get {
                return ResourceManager.GetString("SERVER_FAILURE", resourceCulture);
            }
        }
    }
}
