namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActionSwitchableSocketResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionSwitchableSocketResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionSwitchableSocketResources", typeof(ActionSwitchableSocketResources).Assembly);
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

        public static string Property_Device_Description {
            get {
                return ResourceManager.GetString("Property_Device_Description", resourceCulture);
            }
        }
        
        public static string Property_Device_DisplayName {
            get {
                return ResourceManager.GetString("Property_Device_DisplayName", resourceCulture);
            }
        }

        public static string Property_InterruptDelay_Description {
            get {
                return ResourceManager.GetString("Property_InterruptDelay_Description", resourceCulture);
            }
        }
        
        public static string Property_InterruptDelay_DisplayName {
            get {
                return ResourceManager.GetString("Property_InterruptDelay_DisplayName", resourceCulture);
            }
        }

        public static string Property_PowerSocket0_Description {
            get {
                return ResourceManager.GetString("Property_PowerSocket0_Description", resourceCulture);
            }
        }
        
        public static string Property_PowerSocket0_DisplayName {
            get {
                return ResourceManager.GetString("Property_PowerSocket0_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_PowerSocket1_Description {
            get {
                return ResourceManager.GetString("Property_PowerSocket1_Description", resourceCulture);
            }
        }
        
        public static string Property_PowerSocket1_DisplayName {
            get {
                return ResourceManager.GetString("Property_PowerSocket1_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_PowerSocket2_Description {
            get {
                return ResourceManager.GetString("Property_PowerSocket2_Description", resourceCulture);
            }
        }
        
        public static string Property_PowerSocket2_DisplayName {
            get {
                return ResourceManager.GetString("Property_PowerSocket2_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_State_Description {
            get {
                return ResourceManager.GetString("Property_State_Description", resourceCulture);
            }
        }
        
        public static string Property_State_DisplayName {
            get {
                return ResourceManager.GetString("Property_State_DisplayName", resourceCulture);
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
        
        public static string Validation_Device_NotNull {
            get {
                return ResourceManager.GetString("Validation_Device_NotNull", resourceCulture);
            }
        }
    }
}
