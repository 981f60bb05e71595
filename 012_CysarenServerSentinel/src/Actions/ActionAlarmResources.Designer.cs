namespace Cysaren.ServerSentinel.Actions {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert.
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ActionAlarmResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ActionAlarmResources() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionAlarmResources", typeof(ActionAlarmResources).Assembly);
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
        ///   Sucht eine lokalisierte Zeichenfolge, die Test ähnelt.
        /// </summary>
        public static string Button_TestAction {
            get {
                return ResourceManager.GetString("Button_TestAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarmeinstellungen ähnelt.
        /// </summary>
        public static string Group_AlarmSettings {
            get {
                return ResourceManager.GetString("Group_AlarmSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of beeping during alarm of complete beep cycle ähnelt.
        /// </summary>
        public static string Property_BeepDuration_Description {
            get {
                return ResourceManager.GetString("Property_BeepDuration_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of beeping ähnelt.
        /// </summary>
        public static string Property_BeepDuration_DisplayName {
            get {
                return ResourceManager.GetString("Property_BeepDuration_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of complete beep cycle ähnelt.
        /// </summary>
        public static string Property_CompleteDuration_Description {
            get {
                return ResourceManager.GetString("Property_CompleteDuration_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of alarm ähnelt.
        /// </summary>
        public static string Property_CompleteDuration_DisplayName {
            get {
                return ResourceManager.GetString("Property_CompleteDuration_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The device used to express the alarm ähnelt.
        /// </summary>
        public static string Property_Device_Description {
            get {
                return ResourceManager.GetString("Property_Device_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Device ähnelt.
        /// </summary>
        public static string Property_Device_DisplayName {
            get {
                return ResourceManager.GetString("Property_Device_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Delay after which the beeping shall be interrupted ähnelt.
        /// </summary>
        public static string Property_InterruptDelay_Description {
            get {
                return ResourceManager.GetString("Property_InterruptDelay_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Time to wait ähnelt.
        /// </summary>
        public static string Property_InterruptDelay_DisplayName {
            get {
                return ResourceManager.GetString("Property_InterruptDelay_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of pause between two beep cycles ähnelt.
        /// </summary>
        public static string Property_PauseDuration_Description {
            get {
                return ResourceManager.GetString("Property_PauseDuration_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Duration of pause ähnelt.
        /// </summary>
        public static string Property_PauseDuration_DisplayName {
            get {
                return ResourceManager.GetString("Property_PauseDuration_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please choose a predefined alarm ähnelt.
        /// </summary>
        public static string String_PredefinedAlarms_Description {
            get {
                return ResourceManager.GetString("String_PredefinedAlarms_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Predefined alarms ähnelt.
        /// </summary>
        public static string String_PredefinedAlarms_DisplayName {
            get {
                return ResourceManager.GetString("String_PredefinedAlarms_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Signals an alarm noise.
        /// 
        ///You can choose between several preset alarms, with different hierarchies  (duration of the alarm, pauses between beeps) according to the urgency. ähnelt.
        /// </summary>
        public static string Type_Description {
            get {
                return ResourceManager.GetString("Type_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Alarm ähnelt.
        /// </summary>
        public static string Type_DisplayName {
            get {
                return ResourceManager.GetString("Type_DisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Resource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_16x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Resource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_32x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Resource vom Typ System.Drawing.Bitmap.
        /// </summary>
        public static System.Drawing.Bitmap Type_Icon_48x {
            get {
                object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please select a valid device ähnelt.
        /// </summary>
        public static string Validation_Device_NotNull {
            get {
                return ResourceManager.GetString("Validation_Device_NotNull", resourceCulture);
            }
        }
    }
}
