namespace Cysaren.UI.Controls.AboutControl {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class AboutControlResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AboutControlResources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.UI.Controls.AboutControl.AboutControlResources", typeof(AboutControlResources).Assembly);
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

        public static string Button_Close_Content {
            get {
                return ResourceManager.GetString("Button_Close_Content", resourceCulture);
            }
        }
        
        public static string Button_CustomerArea_Content {
            get {
                return ResourceManager.GetString("Button_CustomerArea_Content", resourceCulture);
            }
        }
        
        public static string Button_EMail_Content {
            get {
                return ResourceManager.GetString("Button_EMail_Content", resourceCulture);
            }
        }
        
        public static string Button_Ordering_Content {
            get {
                return ResourceManager.GetString("Button_Ordering_Content", resourceCulture);
            }
        }
        
        public static string Button_ProductPage_Content {
            get {
                return ResourceManager.GetString("Button_ProductPage_Content", resourceCulture);
            }
        }
        
        public static string Button_Support_Content {
            get {
                return ResourceManager.GetString("Button_Support_Content", resourceCulture);
            }
        }
        
        public static string Label_About {
            get {
                return ResourceManager.GetString("Label_About", resourceCulture);
            }
        }
        
        public static string Label_CustomerId {
            get {
                return ResourceManager.GetString("Label_CustomerId", resourceCulture);
            }
        }
        
        public static string Label_CustomerId_Trial {
            get {
                return ResourceManager.GetString("Label_CustomerId_Trial", resourceCulture);
            }
        }
        
        public static string Label_InstallationKey {
            get {
                return ResourceManager.GetString("Label_InstallationKey", resourceCulture);
            }
        }
        
        public static string Label_InstallationKey_WithLicenseInformation {
            get {
                return ResourceManager.GetString("Label_InstallationKey_WithLicenseInformation", resourceCulture);
            }
        }
        
        public static string Label_InstallationKey_WithLicenseInformationPlural {
            get {
                return ResourceManager.GetString("Label_InstallationKey_WithLicenseInformationPlural", resourceCulture);
            }
        }
        
        public static string Label_TrialDaysLeft {
            get {
                return ResourceManager.GetString("Label_TrialDaysLeft", resourceCulture);
            }
        }
        
        public static string Label_Version {
            get {
                return ResourceManager.GetString("Label_Version", resourceCulture);
            }
        }
        
        public static string Mail_Body {
            get {
                return ResourceManager.GetString("Mail_Body", resourceCulture);
            }
        }
        
        public static string Mail_Subject {
            get {
                return ResourceManager.GetString("Mail_Subject", resourceCulture);
            }
        }
        
        public static string RegisteredVersion {
            get {
                return ResourceManager.GetString("RegisteredVersion", resourceCulture);
            }
        }
        
        public static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }
    }
}
