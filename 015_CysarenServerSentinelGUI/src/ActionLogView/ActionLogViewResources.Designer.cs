namespace Cysaren.ServerSentinel.GUI.ActionLogView {
    
    
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActionLogViewResources {
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionLogViewResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.GUI.ActionLogView.ActionLogViewResources", typeof(ActionLogViewResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string Button_Delete_Content {
            get {
                return ResourceManager.GetString("Button_Delete_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete selected entries ähnelt.
        /// </summary>
        public static string Button_Delete_Hint {
            get {
                return ResourceManager.GetString("Button_Delete_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete all ähnelt.
        /// </summary>
        public static string Button_DeleteAll_Content {
            get {
                return ResourceManager.GetString("Button_DeleteAll_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete all log entries ähnelt.
        /// </summary>
        public static string Button_DeleteAll_Hint {
            get {
                return ResourceManager.GetString("Button_DeleteAll_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action description ähnelt.
        /// </summary>
        public static string ColumnHeader_ActionDescription {
            get {
                return ResourceManager.GetString("ColumnHeader_ActionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action name ähnelt.
        /// </summary>
        public static string ColumnHeader_ActionName {
            get {
                return ResourceManager.GetString("ColumnHeader_ActionName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action type ähnelt.
        /// </summary>
        public static string ColumnHeader_ActionType {
            get {
                return ResourceManager.GetString("ColumnHeader_ActionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Creation time ähnelt.
        /// </summary>
        public static string ColumnHeader_CreationTime {
            get {
                return ResourceManager.GetString("ColumnHeader_CreationTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Matched condition ähnelt.
        /// </summary>
        public static string ColumnHeader_MatchedCondition {
            get {
                return ResourceManager.GetString("ColumnHeader_MatchedCondition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Result type ähnelt.
        /// </summary>
        public static string ColumnHeader_ResultType {
            get {
                return ResourceManager.GetString("ColumnHeader_ResultType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sensor name ähnelt.
        /// </summary>
        public static string ColumnHeader_SensorName {
            get {
                return ResourceManager.GetString("ColumnHeader_SensorName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Log ähnelt.
        /// </summary>
        public static string Label_PageName {
            get {
                return ResourceManager.GetString("Label_PageName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Are you sure you wish to remove {0} log entries? ähnelt.
        /// </summary>
        public static string Notification_ConfirmDelete_Message {
            get {
                return ResourceManager.GetString("Notification_ConfirmDelete_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Confirm ähnelt.
        /// </summary>
        public static string Notification_ConfirmDeleteAll_Caption {
            get {
                return ResourceManager.GetString("Notification_ConfirmDeleteAll_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Are you sure you want to delete all log entries? ähnelt.
        /// </summary>
        public static string Notification_ConfirmDeleteAll_Message {
            get {
                return ResourceManager.GetString("Notification_ConfirmDeleteAll_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removing entries from log ähnelt.
        /// </summary>
        public static string Notification_ProgressDeleteAll_Header {
            get {
                return ResourceManager.GetString("Notification_ProgressDeleteAll_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Removing log entries... ähnelt.
        /// </summary>
        public static string Progress_Delete_Header {
            get {
                return ResourceManager.GetString("Progress_Delete_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No data available ähnelt.
        /// </summary>
        public static string Text_NoDataAvailable {
            get {
                return ResourceManager.GetString("Text_NoDataAvailable", resourceCulture);
            }
        }
    }
}
