namespace Cysaren.ServerSentinel.Cleware
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX, а затем снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SwitchIdResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SwitchIdResources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Cleware.SwitchIdResources", typeof(SwitchIdResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        
        internal static string Switch0_DisplayName {
            get {
                return ResourceManager.GetString("Switch0_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch1_DisplayName {
            get {
                return ResourceManager.GetString("Switch1_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch10_DisplayName {
            get {
                return ResourceManager.GetString("Switch10_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch11_DisplayName {
            get {
                return ResourceManager.GetString("Switch11_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch12_DisplayName {
            get {
                return ResourceManager.GetString("Switch12_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch13_DisplayName {
            get {
                return ResourceManager.GetString("Switch13_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch14_DisplayName {
            get {
                return ResourceManager.GetString("Switch14_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch15_DisplayName {
            get {
                return ResourceManager.GetString("Switch15_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch2_DisplayName {
            get {
                return ResourceManager.GetString("Switch2_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch3_DisplayName {
            get {
                return ResourceManager.GetString("Switch3_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch4_DisplayName {
            get {
                return ResourceManager.GetString("Switch4_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch5_DisplayName {
            get {
                return ResourceManager.GetString("Switch5_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch6_DisplayName {
            get {
                return ResourceManager.GetString("Switch6_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch7_DisplayName {
            get {
                return ResourceManager.GetString("Switch7_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch8_DisplayName {
            get {
                return ResourceManager.GetString("Switch8_DisplayName", resourceCulture);
            }
        }
        
        internal static string Switch9_DisplayName {
            get {
                return ResourceManager.GetString("Switch9_DisplayName", resourceCulture);
            }
        }
    }
}
