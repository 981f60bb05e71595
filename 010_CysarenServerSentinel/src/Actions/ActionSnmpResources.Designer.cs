namespace Cysaren.ServerSentinel.Actions {
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActionSnmpResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionSnmpResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionSnmpResources", typeof(ActionSnmpResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Поиск локализованной строки, похожей на Параметры соединения.
        /// </summary>
        public static string Group_ConnectionSettings {
            get {
                return ResourceManager.GetString("Group_ConnectionSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры Oids.
        /// </summary>
        public static string Group_OidSettings {
            get {
                return ResourceManager.GetString("Group_OidSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Коммьюнити V1/V2 (только v2).
        /// </summary>
        public static string Property_Community_Description {
            get {
                return ResourceManager.GetString("Property_Community_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Коммьюнити V1/V2.
        /// </summary>
        public static string Property_Community_DisplayName {
            get {
                return ResourceManager.GetString("Property_Community_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры подключения по SNMPv3.
        /// </summary>
        public static string Property_Credential_Description {
            get {
                return ResourceManager.GetString("Property_Credential_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры SNMPv3.
        /// </summary>
        public static string Property_Credential_DisplayName {
            get {
                return ResourceManager.GetString("Property_Credential_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Сетевой адрес узла с установленным SNMP-агентом..
        /// </summary>
        public static string Property_IP_Description {
            get {
                return ResourceManager.GetString("Property_IP_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на IP.
        /// </summary>
        public static string Property_IP_DisplayName {
            get {
                return ResourceManager.GetString("Property_IP_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Параметры Oids.
        /// </summary>
        public static string Property_Oids_Description {
            get {
                return ResourceManager.GetString("Property_Oids_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Oids.
        /// </summary>
        public static string Property_Oids_DisplayName {
            get {
                return ResourceManager.GetString("Property_Oids_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Порт SNMP-агента..
        /// </summary>
        public static string Property_Port_Description {
            get {
                return ResourceManager.GetString("Property_Port_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на SNMP-порт.
        /// </summary>
        public static string Property_Port_DisplayName {
            get {
                return ResourceManager.GetString("Property_Port_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Версия протокола SNMP-агента.
        /// </summary>
        public static string Property_SnmpVersion_Description {
            get {
                return ResourceManager.GetString("Property_SnmpVersion_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на SNMP-версия.
        /// </summary>
        public static string Property_SnmpVersion_DisplayName {
            get {
                return ResourceManager.GetString("Property_SnmpVersion_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на Проверка по SNMP.
        /// </summary>
        public static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованной строки, похожей на SNMP.
        /// </summary>
        public static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск локализованного ресурса типа System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
