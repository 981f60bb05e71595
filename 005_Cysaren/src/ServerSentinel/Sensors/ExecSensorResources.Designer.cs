namespace Cysaren.ServerSentinel.Sensors {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // This class wurde automatisch von der StronglyTypedResourceBuilder
    // class via a tool like ResGen or Visual Studio generated.
    // To add or remove a member, edit your .ResX file then rerun ResGen
    // with the /str option, or rebuild your VS project.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class ExecSensorResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ExecSensorResources() {
        }
        
        /// <summary>
        ///   Liefert die zwischengespeicherte ResourceManager-Instanz dieser Klasse zurück.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(pg.ihs(35880), typeof(ExecSensorResources).Assembly);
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
        internal static string ExecDescription {
            get {
                return ResourceManager.GetString(pg.ihs(35801), resourceCulture);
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
        internal static string ModifiedByTimestamp {
            get {
                return ResourceManager.GetString(pg.ihs(36528), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ModifiedByValue {
            get {
                return ResourceManager.GetString(pg.ihs(35827), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string FileAttributeColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35717), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DiskpartName {
            get {
                return ResourceManager.GetString(pg.ihs(35761), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string DomainUserColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35670), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LdapName {
            get {
                return ResourceManager.GetString(pg.ihs(35595), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LdapGroupName {
            get {
                return ResourceManager.GetString(pg.ihs(35630), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string LdapGroupColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35521), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string NetstatName {
            get {
                return ResourceManager.GetString(pg.ihs(35554), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string NetstatColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35459), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string NtlmName {
            get {
                return ResourceManager.GetString(pg.ihs(35501), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string NtlmColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35407), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PerfmonName {
            get {
                return ResourceManager.GetString(pg.ihs(35433), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PerfmonColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35339), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PerfmonScaledName {
            get {
                return ResourceManager.GetString(pg.ihs(35350), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PerfmonScaledColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35377), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PingName {
            get {
                return ResourceManager.GetString(pg.ihs(35307), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string PingColumns {
            get {
                return ResourceManager.GetString(pg.ihs(35213), resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string ServiceName {
            get {
                return ResourceManager.GetString(pg.ihs(35245), resourceCulture);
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
        internal static string PluralSuffix {
            get {
                return ResourceManager.GetString(pg.ihs(58028), resourceCulture);
            }
        }
    }
}
