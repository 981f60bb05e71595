namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class wurde automatisch von der StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio generated.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class FileSensorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal FileSensorResources() {
        }
        
        /// <summary>
        ///   Liefert die zwischengespeicherte ResourceManager-Instanz dieser Klasse zurück.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(pg.ihs(35140), typeof(FileSensorResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen
        ///   Threads für alle Ressourcenzuordnungen, die diese stark typisierte
        ///   Ressourcenklasse verwenden.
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
        ///   Looks up a localized string.
        /// </summary>
        internal static string SensorShortName {
            get {
                return ResourceManager.GetString(pg.ihs(35822), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SettingsGroup {
            get {
                return ResourceManager.GetString(pg.ihs(35189), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FileCaption {
            get {
                return ResourceManager.GetString(pg.ihs(35098), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FileHeader {
            get {
                return ResourceManager.GetString(pg.ihs(35111), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SensorDescription {
            get {
                return ResourceManager.GetString(pg.ihs(38668), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string SensorDisplayName {
            get {
                return ResourceManager.GetString(pg.ihs(39686), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Schlägt eine lokalisierte Ressource vom Typ System.Drawing.Bitmap nach.
        /// </summary>
        internal static System.Drawing.Bitmap SensorIcon1 {
            get {
                object obj = ResourceManager.GetObject(pg.ihs(38675), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Schlägt eine lokalisierte Ressource vom Typ System.Drawing.Bitmap nach.
        /// </summary>
        internal static System.Drawing.Bitmap SensorIcon2 {
            get {
                object obj = ResourceManager.GetObject(pg.ihs(38701), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Schlägt eine lokalisierte Ressource vom Typ System.Drawing.Bitmap nach.
        /// </summary>
        internal static System.Drawing.Bitmap SensorIcon3 {
            get {
                object obj = ResourceManager.GetObject(pg.ihs(38719), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string WildcardSupportNote {
            get {
                return ResourceManager.GetString(pg.ihs(36681), resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file path is invalid..
        /// </summary>
        internal static string InvalidFilePath {
            get {
                return ResourceManager.GetString("InvalidFilePath", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file is not available..
        /// </summary>
        internal static string FileSensorMessageFilenotavailable {
            get {
                return ResourceManager.GetString("FileSensorMessageFilenotavailable", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The file path is invalid..
        /// </summary>
        internal static string SettingsValidation_ScanPathInvalid {
            get {
                return ResourceManager.GetString("SettingsValidation_ScanPathInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File: {0}.
        /// </summary>
        internal static string AdditionalInformationFormatString {
            get {
                return ResourceManager.GetString("AdditionalInformationFormatString", resourceCulture);
            }
        }
    }
}
