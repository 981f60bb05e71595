namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionTCPResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionTCPResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionTCPResources", typeof(ActionTCPResources).Assembly);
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
        
        public static string Group_ConnectionSettings {
            get {
                return ResourceManager.GetString("Group_ConnectionSettings", resourceCulture);
            }
        }
        
        public static string Group_TcpCommandSettings {
            get {
                return ResourceManager.GetString("Group_TcpCommandSettings", resourceCulture);
            }
        }
        
        public static string Property_Commands_Description {
            get {
                return ResourceManager.GetString("Property_Commands_Description", resourceCulture);
            }
        }
        
        public static string Property_Commands_DisplayName {
            get {
                return ResourceManager.GetString("Property_Commands_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_Delay_Description {
            get {
                return ResourceManager.GetString("Property_Delay_Description", resourceCulture);
            }
        }
        
        public static string Property_Delay_DisplayName {
            get {
                return ResourceManager.GetString("Property_Delay_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_Host_Description {
            get {
                return ResourceManager.GetString("Property_Host_Description", resourceCulture);
            }
        }
        
        public static string Property_Host_DisplayName {
            get {
                return ResourceManager.GetString("Property_Host_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_Port_Description {
            get {
                return ResourceManager.GetString("Property_Port_Description", resourceCulture);
            }
        }
        
        public static string Property_Port_DisplayName {
            get {
                return ResourceManager.GetString("Property_Port_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_WaitForInput_Description {
            get {
                return ResourceManager.GetString("Property_WaitForInput_Description", resourceCulture);
            }
        }
        
        public static string Property_WaitForInput_DisplayName {
            get {
                return ResourceManager.GetString("Property_WaitForInput_DisplayName", resourceCulture);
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
