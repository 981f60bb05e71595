namespace Cysaren.ServerSentinel.GUI.ActionsOverview
{
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von ResGen automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei
    // und führen Sie dann ResGen erneut aus.
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class ActionsOverviewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionsOverviewResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.GUI.ActionsOverview.ActionsOverviewResources", typeof(ActionsOverviewResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen mithilfe dieser stark typisierten Ressourcenklasse.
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Create ähnelt.
        /// </summary>
        public static string Button_Create_Content {
            get {
                return ResourceManager.GetString("Button_Create_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Create ähnelt.
        /// </summary>
        public static string Button_Create_Hint {
            get {
                return ResourceManager.GetString("Button_Create_Hint", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete ähnelt.
        /// </summary>
        public static string Button_Delete_Hint {
            get {
                return ResourceManager.GetString("Button_Delete_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Detail View ähnelt.
        /// </summary>
        public static string Button_DetailView_Content {
            get {
                return ResourceManager.GetString("Button_DetailView_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Detail View ähnelt.
        /// </summary>
        public static string Button_DetailView_Hint {
            get {
                return ResourceManager.GetString("Button_DetailView_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string Button_Edit_Content {
            get {
                return ResourceManager.GetString("Button_Edit_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Edit ähnelt.
        /// </summary>
        public static string Button_Edit_Hint {
            get {
                return ResourceManager.GetString("Button_Edit_Hint", resourceCulture);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Category ähnelt.
        /// </summary>
        public static string ColumnHeader_Category {
            get {
                return ResourceManager.GetString("ColumnHeader_Category", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Description ähnelt.
        /// </summary>
        public static string ColumnHeader_Description {
            get {
                return ResourceManager.GetString("ColumnHeader_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Name ähnelt.
        /// </summary>
        public static string ColumnHeader_Name {
            get {
                return ResourceManager.GetString("ColumnHeader_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Detail Details über den gewählten Datensatz an. ähnelt.
        /// </summary>
        public static string DetailDescriptor_HeaderContent {
            get {
                return ResourceManager.GetString("DetailDescriptor_HeaderContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Associated sensors ähnelt.
        /// </summary>
        public static string Label_AssociatedSensors {
            get {
                return ResourceManager.GetString("Label_AssociatedSensors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Actions ähnelt.
        /// </summary>
        public static string Label_PageName {
            get {
                return ResourceManager.GetString("Label_PageName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die There is no sensor using the selected Action. ähnelt.
        /// </summary>
        public static string NoAssociatedSensor {
            get {
                return ResourceManager.GetString("NoAssociatedSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delete Action ähnelt.
        /// </summary>
        public static string Notification_Delete_Caption {
            get {
                return ResourceManager.GetString("Notification_Delete_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you really want to delete the following action: {0} ähnelt.
        /// </summary>
        public static string Notification_Delete_MessageAction {
            get {
                return ResourceManager.GetString("Notification_Delete_MessageAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Do you really want to delete the following actions: {0} ähnelt.
        /// </summary>
        public static string Notification_Delete_MessageActions {
            get {
                return ResourceManager.GetString("Notification_Delete_MessageActions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cannot delete Action(s) ähnelt.
        /// </summary>
        public static string Notification_InUse_Caption {
            get {
                return ResourceManager.GetString("Notification_InUse_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The selection contains Action(s) that are used by one or more sensors. Please select otherAction(s) or remove the Action(s) from the sensors. ähnelt.
        /// </summary>
        public static string Notification_InUse_Message {
            get {
                return ResourceManager.GetString("Notification_InUse_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Action Types ähnelt.
        /// </summary>
        public static string Panel_ActionsView_Caption {
            get {
                return ResourceManager.GetString("Panel_ActionsView_Caption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Metadata ähnelt.
        /// </summary>
        public static string Panel_DetailsView_Caption {
            get {
                return ResourceManager.GetString("Panel_DetailsView_Caption", resourceCulture);
            }
        }
    }
}
