namespace Cysaren.ServerSentinel.GUI {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    public class MainWindowResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MainWindowResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte von dieser Klasse verwendete ResourceManager-Instanz zurück.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.GUI.MainWindowResources", typeof(MainWindowResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Ermöglicht das Festlegen der Culture -Eigenschaft für diese nach Starke zugeordnete Ressourcenklasse.
        ///   Mit dieser Eigenschaft wird die aktuelle Thread-CurrentUICulture für alle
        ///   Ressourcenverwaltungssuchen umgangen, die diese nach Starke zugeordnete Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Credentials ähnelt.
        /// </summary>
        public static string Button_Credentials_Content {
            get {
                return ResourceManager.GetString("Button_Credentials_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Database migration ähnelt.
        /// </summary>
        public static string Button_DatabaseMigration_Content {
            get {
                return ResourceManager.GetString("Button_DatabaseMigration_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Exit ähnelt.
        /// </summary>
        public static string Button_Exit_Content {
            get {
                return ResourceManager.GetString("Button_Exit_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Settings ähnelt.
        /// </summary>
        public static string Button_Settings_Content {
            get {
                return ResourceManager.GetString("Button_Settings_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show/Hide ähnelt.
        /// </summary>
        public static string Button_ShowHideWindow_Content {
            get {
                return ResourceManager.GetString("Button_ShowHideWindow_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cysaren.ServerSentinel.GUI.Confirmation.MinimizeCommand.Description ähnelt.
        /// </summary>
        public static string Confirmation_MinimizeCommand_Description {
            get {
                return ResourceManager.GetString("Confirmation_MinimizeCommand_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export configuration ähnelt.
        /// </summary>
        public static string Export_Header {
            get {
                return ResourceManager.GetString("Export_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import configuration ähnelt.
        /// </summary>
        public static string Import_Header {
            get {
                return ResourceManager.GetString("Import_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Product information: ähnelt.
        /// </summary>
        public static string Label_ProductInformation {
            get {
                return ResourceManager.GetString("Label_ProductInformation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export failed ähnelt.
        /// </summary>
        public static string Notification_ExportFailed_Header {
            get {
                return ResourceManager.GetString("Notification_ExportFailed_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An error occurred while exporting the configuration. ähnelt.
        /// </summary>
        public static string Notification_ExportFailed_Message {
            get {
                return ResourceManager.GetString("Notification_ExportFailed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Export successful ähnelt.
        /// </summary>
        public static string Notification_ExportSuccessful_Header {
            get {
                return ResourceManager.GetString("Notification_ExportSuccessful_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cysaren.ServerSentinel.GUI.Notification.ExportSuccessful.Message ähnelt.
        /// </summary>
        public static string Notification_ExportSuccessful_Message {
            get {
                return ResourceManager.GetString("Notification_ExportSuccessful_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Confirmation ähnelt.
        /// </summary>
        public static string Notification_ImportConfirmation_Header {
            get {
                return ResourceManager.GetString("Notification_ImportConfirmation_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The configuration will be replaced. Do you want to continue? ähnelt.
        /// </summary>
        public static string Notification_ImportConfirmation_Message {
            get {
                return ResourceManager.GetString("Notification_ImportConfirmation_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import failed ähnelt.
        /// </summary>
        public static string Notification_ImportFailed_Header {
            get {
                return ResourceManager.GetString("Notification_ImportFailed_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die An error occurred while importing the configuration ähnelt.
        /// </summary>
        public static string Notification_ImportFailed_Message {
            get {
                return ResourceManager.GetString("Notification_ImportFailed_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import successful ähnelt.
        /// </summary>
        public static string Notification_ImportSuccessful_Header {
            get {
                return ResourceManager.GetString("Notification_ImportSuccessful_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cysaren.ServerSentinel.GUI.Notification.ImportSuccessful.Message ähnelt.
        /// </summary>
        public static string Notification_ImportSuccessful_Message {
            get {
                return ResourceManager.GetString("Notification_ImportSuccessful_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action Log ähnelt.
        /// </summary>
        public static string TabItem_ActionLog_Header {
            get {
                return ResourceManager.GetString("TabItem_ActionLog_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Actions ähnelt.
        /// </summary>
        public static string TabItem_Actions_Header {
            get {
                return ResourceManager.GetString("TabItem_Actions_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sensors ähnelt.
        /// </summary>
        public static string TabItem_Sensors_Header {
            get {
                return ResourceManager.GetString("TabItem_Sensors_Header", resourceCulture);
            }
        }
    }
}
