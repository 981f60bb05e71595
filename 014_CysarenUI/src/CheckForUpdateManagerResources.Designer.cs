namespace Cysaren.UI {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CheckForUpdateManagerResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CheckForUpdateManagerResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.UI.CheckForUpdateManagerResources", typeof(CheckForUpdateManagerResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You are using the latest version.
        /// </summary>
        internal static string AlreadyUpToDateHeader {
            get {
                return ResourceManager.GetString("AlreadyUpToDateHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no newer version of {0} available..
        /// </summary>
        internal static string AlreadyUpToDateMessage {
            get {
                return ResourceManager.GetString("AlreadyUpToDateMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Check for updates automatically.
        /// </summary>
        internal static string AutomaticChecksCheckBoxText {
            get {
                return ResourceManager.GetString("AutomaticChecksCheckBoxText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Checking for updates....
        /// </summary>
        internal static string CheckingForUpdateHeader {
            get {
                return ResourceManager.GetString("CheckingForUpdateHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download and install.
        /// </summary>
        internal static string DownloadAndInstallCommandMain {
            get {
                return ResourceManager.GetString("DownloadAndInstallCommandMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Download the new version and install it. {0} will be closed during the installation..
        /// </summary>
        internal static string DownloadAndInstallCommandSub {
            get {
                return ResourceManager.GetString("DownloadAndInstallCommandSub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while checking for updates: {0}.
        /// </summary>
        internal static string ExceptionOccurred {
            get {
                return ResourceManager.GetString("ExceptionOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The operation failed: {0}.
        /// </summary>
        internal static string FailureMessage {
            get {
                return ResourceManager.GetString("FailureMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The download failed.
        /// </summary>
        internal static string FileDownloadFailedHeader {
            get {
                return ResourceManager.GetString("FileDownloadFailedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown error.
        /// </summary>
        internal static string FileDownloadFailedUnknownErrorMessage {
            get {
                return ResourceManager.GetString("FileDownloadFailedUnknownErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The installation could not be started.
        /// </summary>
        internal static string InstallationFailedHeader {
            get {
                return ResourceManager.GetString("InstallationFailedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The installation of the update could not be started: {0}.
        /// </summary>
        internal static string InstallationStartFailed {
            get {
                return ResourceManager.GetString("InstallationStartFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An error occurred while getting a new license key: {0}.
        /// </summary>
        internal static string KeyGetNewLicenseExceptionOccurred {
            get {
                return ResourceManager.GetString("KeyGetNewLicenseExceptionOccurred", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license key could not be renewed.
        /// </summary>
        internal static string KeyRenewalFailedHeader {
            get {
                return ResourceManager.GetString("KeyRenewalFailedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license key could not be renewed. Please contact the support..
        /// </summary>
        internal static string KeyRenewalFailedMessage {
            get {
                return ResourceManager.GetString("KeyRenewalFailedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Later.
        /// </summary>
        internal static string LaterCommandMain {
            get {
                return ResourceManager.GetString("LaterCommandMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remind me later..
        /// </summary>
        internal static string LaterCommandSub {
            get {
                return ResourceManager.GetString("LaterCommandSub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new version is available.
        /// </summary>
        internal static string UpdateAvailableHeader {
            get {
                return ResourceManager.GetString("UpdateAvailableHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version {0} of {1} is available..
        /// </summary>
        internal static string UpdateAvailableMessage {
            get {
                return ResourceManager.GetString("UpdateAvailableMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Version {0} of {1} is available, but it does not support this operating system..
        /// </summary>
        internal static string UpdateAvailableOperatingSystemNotSupportedMessage {
            get {
                return ResourceManager.GetString("UpdateAvailableOperatingSystemNotSupportedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading {0} {1} to {2}: {3} of {4} MB.
        /// </summary>
        internal static string UpdateDownloadProgress {
            get {
                return ResourceManager.GetString("UpdateDownloadProgress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The update check failed.
        /// </summary>
        internal static string UpdateFailedHeader {
            get {
                return ResourceManager.GetString("UpdateFailedHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Your license key must be updated.
        /// </summary>
        internal static string UpdateKeyHeader {
            get {
                return ResourceManager.GetString("UpdateKeyHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The new version needs a new license key. Do you want to get it now?.
        /// </summary>
        internal static string UpdateKeyMessage {
            get {
                return ResourceManager.GetString("UpdateKeyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Downloading the update....
        /// </summary>
        internal static string UpdateProgressDialogHeader {
            get {
                return ResourceManager.GetString("UpdateProgressDialogHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Visit the download page.
        /// </summary>
        internal static string VisitUpdateSiteCommandMain {
            get {
                return ResourceManager.GetString("VisitUpdateSiteCommandMain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Open the download page in your web browser..
        /// </summary>
        internal static string VisitUpdateSiteCommandSub {
            get {
                return ResourceManager.GetString("VisitUpdateSiteCommandSub", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The download of the update failed: {0}.
        /// </summary>
        internal static string WebClientFailed {
            get {
                return ResourceManager.GetString("WebClientFailed", resourceCulture);
            }
        }
    }
}
