namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView {
    using System;
    
    
    /// <summary>
    ///   Прокси-класс со строгой типизацией для локализации строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените свой файл .ResX, а затем перезапустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class SensorsViewResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SensorsViewResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.GUI.SensorsOverview.SensorsView.SensorsViewResources", typeof(SensorsViewResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ResourceManager с помощью этого класса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Collapse All.
        /// </summary>
        public static string Button_CollapseAllGroups_Content {
            get {
                return ResourceManager.GetString("Button_CollapseAllGroups_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Collapse All.
        /// </summary>
        public static string Button_CollapseAllGroups_Hint {
            get {
                return ResourceManager.GetString("Button_CollapseAllGroups_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configure....
        /// </summary>
        public static string Button_Configure_Content {
            get {
                return ResourceManager.GetString("Button_Configure_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Configure...
        /// </summary>
        public static string Button_Configure_Hint {
            get {
                return ResourceManager.GetString("Button_Configure_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Delete....
        /// </summary>
        public static string Button_Delete_Content {
            get {
                return ResourceManager.GetString("Button_Delete_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Delete...
        /// </summary>
        public static string Button_Delete_Hint {
            get {
                return ResourceManager.GetString("Button_Delete_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Expand All.
        /// </summary>
        public static string Button_ExpandAllGroups_Content {
            get {
                return ResourceManager.GetString("Button_ExpandAllGroups_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Expand All.
        /// </summary>
        public static string Button_ExpandAllGroups_Hint {
            get {
                return ResourceManager.GetString("Button_ExpandAllGroups_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table....
        /// </summary>
        public static string Button_TableView_Content {
            get {
                return ResourceManager.GetString("Button_TableView_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Table...
        /// </summary>
        public static string Button_TableView_Hint {
            get {
                return ResourceManager.GetString("Button_TableView_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tile....
        /// </summary>
        public static string Button_TileView_Content {
            get {
                return ResourceManager.GetString("Button_TileView_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tile...
        /// </summary>
        public static string Button_TileView_Hint {
            get {
                return ResourceManager.GetString("Button_TileView_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tree....
        /// </summary>
        public static string Button_TreeView_Content {
            get {
                return ResourceManager.GetString("Button_TreeView_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Tree...
        /// </summary>
        public static string Button_TreeView_Hint {
            get {
                return ResourceManager.GetString("Button_TreeView_Hint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Availability.
        /// </summary>
        public static string ColumnHeader_Availability {
            get {
                return ResourceManager.GetString("ColumnHeader_Availability", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Check Interval.
        /// </summary>
        public static string ColumnHeader_CheckInterval {
            get {
                return ResourceManager.GetString("ColumnHeader_CheckInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Depends On.
        /// </summary>
        public static string ColumnHeader_DependsOnSensor {
            get {
                return ResourceManager.GetString("ColumnHeader_DependsOnSensor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Description.
        /// </summary>
        public static string ColumnHeader_Description {
            get {
                return ResourceManager.GetString("ColumnHeader_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last Check.
        /// </summary>
        public static string ColumnHeader_LastCheckTime {
            get {
                return ResourceManager.GetString("ColumnHeader_LastCheckTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last Error.
        /// </summary>
        public static string ColumnHeader_LastErrorCheckTime {
            get {
                return ResourceManager.GetString("ColumnHeader_LastErrorCheckTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last Result.
        /// </summary>
        public static string ColumnHeader_LastResult {
            get {
                return ResourceManager.GetString("ColumnHeader_LastResult", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Last Warning.
        /// </summary>
        public static string ColumnHeader_LastWarningCheckTime {
            get {
                return ResourceManager.GetString("ColumnHeader_LastWarningCheckTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Name.
        /// </summary>
        public static string ColumnHeader_Name {
            get {
                return ResourceManager.GetString("ColumnHeader_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на State.
        /// </summary>
        public static string ColumnHeader_State {
            get {
                return ResourceManager.GetString("ColumnHeader_State", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Target.
        /// </summary>
        public static string ColumnHeader_Target {
            get {
                return ResourceManager.GetString("ColumnHeader_Target", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Type.
        /// </summary>
        public static string ColumnHeader_TypeFullname {
            get {
                return ResourceManager.GetString("ColumnHeader_TypeFullname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 12 Hours.
        /// </summary>
        public static string CustomColumnGroudHeader_12Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_12Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 15 Minutes.
        /// </summary>
        public static string CustomColumnGroudHeader_15Minute {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_15Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 Hour.
        /// </summary>
        public static string CustomColumnGroudHeader_1Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_1Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1 Minute.
        /// </summary>
        public static string CustomColumnGroudHeader_1Minute {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_1Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 24 Hours.
        /// </summary>
        public static string CustomColumnGroudHeader_24Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_24Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 2 Hours.
        /// </summary>
        public static string CustomColumnGroudHeader_2Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_2Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 30 Minutes.
        /// </summary>
        public static string CustomColumnGroudHeader_30Minute {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_30Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 5 Minutes.
        /// </summary>
        public static string CustomColumnGroudHeader_5Minute {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_5Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 6 Hours.
        /// </summary>
        public static string CustomColumnGroudHeader_6Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_6Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на &gt; 24 Hours.
        /// </summary>
        public static string CustomColumnGroudHeader_Greater24Hour {
            get {
                return ResourceManager.GetString("CustomColumnGroudHeader_Greater24Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Daily.
        /// </summary>
        public static string CustomColumnGroupHeader_Daily {
            get {
                return ResourceManager.GetString("CustomColumnGroupHeader_Daily", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Groups.
        /// </summary>
        public static string CustomColumnGroupHeader_Groups {
            get {
                return ResourceManager.GetString("CustomColumnGroupHeader_Groups", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Monthly.
        /// </summary>
        public static string CustomColumnGroupHeader_Monthly {
            get {
                return ResourceManager.GetString("CustomColumnGroupHeader_Monthly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Weekly.
        /// </summary>
        public static string CustomColumnGroupHeader_Weekly {
            get {
                return ResourceManager.GetString("CustomColumnGroupHeader_Weekly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ungrouped.
        /// </summary>
        public static string GroupingNullValueText {
            get {
                return ResourceManager.GetString("GroupingNullValueText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Error while Check Now for sensors.
        /// </summary>
        public static string Notification_CheckNow_Error {
            get {
                return ResourceManager.GetString("Notification_CheckNow_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Performing Check Now.....
        /// </summary>
        public static string Notification_CheckNow_ProgressHeader {
            get {
                return ResourceManager.GetString("Notification_CheckNow_ProgressHeader", resourceCulture);
            }
        }
    }
}
