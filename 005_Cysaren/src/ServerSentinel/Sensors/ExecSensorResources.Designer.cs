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

        /// <summary>
        ///   Looks up a localized string similar to Host.
        /// </summary>
        internal static string ExecSensor_GroupHost {
            get {
                return ResourceManager.GetString("ExecSensor_GroupHost", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Command.
        /// </summary>
        internal static string ExecSensor_GroupCommand {
            get {
                return ResourceManager.GetString("ExecSensor_GroupCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jpi {
            get {
                return ResourceManager.GetString("jpi", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jos {
            get {
                return ResourceManager.GetString("jos", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jph {
            get {
                return ResourceManager.GetString("jph", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jpo {
            get {
                return ResourceManager.GetString("jpo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jop {
            get {
                return ResourceManager.GetString("jop", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string joo {
            get {
                return ResourceManager.GetString("joo", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jpq {
            get {
                return ResourceManager.GetString("jpq", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string.
        /// </summary>
        internal static string jot {
            get {
                return ResourceManager.GetString("jot", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Execute sensor.
        /// </summary>
        internal static string ExecSensorDisplayName {
            get {
                return ResourceManager.GetString("ExecSensorDisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Runs a program and checks its exit code and output..
        /// </summary>
        internal static string ExecSensorDescription {
            get {
                return ResourceManager.GetString("ExecSensorDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExecSensorIcon {
            get {
                object obj = ResourceManager.GetObject("ExecSensorIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExecSensorIconExtraBig {
            get {
                object obj = ResourceManager.GetObject("ExecSensorIconExtraBig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized resource of type System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap ExecSensorIconOnlyIcon {
            get {
                object obj = ResourceManager.GetObject("ExecSensorIconOnlyIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Arguments.
        /// </summary>
        internal static string ExecSensor_Arguments_DisplayName {
            get {
                return ResourceManager.GetString("ExecSensor_Arguments_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The arguments passed to the program..
        /// </summary>
        internal static string ExecSensor_Arguments_Description {
            get {
                return ResourceManager.GetString("ExecSensor_Arguments_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to File name.
        /// </summary>
        internal static string ExecSensor_Filename_DisplayName {
            get {
                return ResourceManager.GetString("ExecSensor_Filename_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The program to run..
        /// </summary>
        internal static string ExecSensor_Filename_Description {
            get {
                return ResourceManager.GetString("ExecSensor_Filename_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Host.
        /// </summary>
        internal static string ExecSensor_UncHost_DisplayName {
            get {
                return ResourceManager.GetString("ExecSensor_UncHost_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The computer the program runs on..
        /// </summary>
        internal static string ExecSensor_UncHost_Description {
            get {
                return ResourceManager.GetString("ExecSensor_UncHost_Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Working directory.
        /// </summary>
        internal static string ExecSensor_WorkingDirectory_DisplayName {
            get {
                return ResourceManager.GetString("ExecSensor_WorkingDirectory_DisplayName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The directory the program starts in..
        /// </summary>
        internal static string ExecSensor_WorkingDirectory_Description {
            get {
                return ResourceManager.GetString("ExecSensor_WorkingDirectory_Description", resourceCulture);
            }
        }
    }
}
