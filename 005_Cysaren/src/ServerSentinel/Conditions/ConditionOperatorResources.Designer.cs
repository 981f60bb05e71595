namespace Cysaren.ServerSentinel.Conditions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ConditionOperatorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ConditionOperatorResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Conditions.ConditionOperatorResources", typeof(ConditionOperatorResources).Assembly);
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
            set {
                resourceCulture = value;
            }
        }
        
        public static string CHANGED_DisplayName {
            get {
                return ResourceManager.GetString("CHANGED_DisplayName", resourceCulture);
            }
        }
        
        public static string CONTAINS_DisplayName {
            get {
                return ResourceManager.GetString("CONTAINS_DisplayName", resourceCulture);
            }
        }
        
        public static string EQUAL_DisplayName {
            get {
                return ResourceManager.GetString("EQUAL_DisplayName", resourceCulture);
            }
        }
        
        public static string GREATER_DisplayName {
            get {
                return ResourceManager.GetString("GREATER_DisplayName", resourceCulture);
            }
        }
        
        public static string GREATER_EQUAL_DisplayName {
            get {
                return ResourceManager.GetString("GREATER_EQUAL_DisplayName", resourceCulture);
            }
        }
        
        public static string LESSER_DisplayName {
            get {
                return ResourceManager.GetString("LESSER_DisplayName", resourceCulture);
            }
        }
        
        public static string LESSER_EQUAL_DisplayName {
            get {
                return ResourceManager.GetString("LESSER_EQUAL_DisplayName", resourceCulture);
            }
        }
        
        public static string MATCHES_REGEX_DisplayName {
            get {
                return ResourceManager.GetString("MATCHES_REGEX_DisplayName", resourceCulture);
            }
        }
        
        public static string NOT_CHANGED_DisplayName {
            get {
                return ResourceManager.GetString("NOT_CHANGED_DisplayName", resourceCulture);
            }
        }
        
        public static string NOT_CONTAINS_DisplayName {
            get {
                return ResourceManager.GetString("NOT_CONTAINS_DisplayName", resourceCulture);
            }
        }
        
        public static string NOT_EQUAL_DisplayName {
            get {
                return ResourceManager.GetString("NOT_EQUAL_DisplayName", resourceCulture);
            }
        }
        
        public static string OLDER_DisplayName {
            get {
                return ResourceManager.GetString("OLDER_DisplayName", resourceCulture);
            }
        }
        
        public static string YOUNGER_DisplayName {
            get {
                return ResourceManager.GetString("YOUNGER_DisplayName", resourceCulture);
            }
        }
    }
}
