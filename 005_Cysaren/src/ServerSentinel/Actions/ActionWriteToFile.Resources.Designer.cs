namespace Cysaren.ServerSentinel.Actions {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class ActionWriteToFileResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionWriteToFileResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionWriteToFileResources", typeof(ActionWriteToFileResources).Assembly);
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
        
        public static string ErrorMessage_FilePathTooLong {
            get {
                return ResourceManager.GetString("ErrorMessage_FilePathTooLong", resourceCulture);
            }
        }
        
        public static string Group_OutputSettings {
            get {
                return ResourceManager.GetString("Group_OutputSettings", resourceCulture);
            }
        }
        
        public static string Property_AppendFile_DisplayName {
            get {
                return ResourceManager.GetString("Property_AppendFile_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_FilePath_Description {
            get {
                return ResourceManager.GetString("Property_FilePath_Description", resourceCulture);
            }
        }
        
        public static string Property_FilePath_DisplayName {
            get {
                return ResourceManager.GetString("Property_FilePath_DisplayName", resourceCulture);
            }
        }
        
        public static string Property_OverwriteFile_Description {
            get {
                return ResourceManager.GetString("Property_OverwriteFile_Description", resourceCulture);
            }
        }
        
        public static string Property_OverwriteFile_DisplayName {
            get {
                return ResourceManager.GetString("Property_OverwriteFile_DisplayName", resourceCulture);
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
