namespace Cysaren.ServerSentinel.Group {
    /// <summary>
    ///   リソース動的検索などを行う、型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class SensorCategoryResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal SensorCategoryResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager のインスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Group.SensorCategoryResources", typeof(SensorCategoryResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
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
        /// &lt;用語なし&gt; に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrAll {
            get {
                return ResourceManager.GetString("StrAll", resourceCulture);
            }
        }
        
        /// <summary>
        /// ハードディスク に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrHarddisk {
            get {
                return ResourceManager.GetString("StrHarddisk", resourceCulture);
            }
        }
        
        /// <summary>
        /// ハードディスク_Small に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap HarddiskSmallIcon {
            get {
                object obj = ResourceManager.GetObject("HarddiskSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Hardware_Logical_Volume_16x16 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap HarddiskIcon {
            get {
                object obj = ResourceManager.GetObject("HarddiskIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Hardware_Drive_IDE_16x16_32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap HarddiskSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("HarddiskSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrMailCaption {
            get {
                return ResourceManager.GetString("StrMailCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// メール に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrMail {
            get {
                return ResourceManager.GetString("StrMail", resourceCulture);
            }
        }
        
        /// <summary>
        /// メール_Small に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap MailSmallIcon {
            get {
                object obj = ResourceManager.GetObject("MailSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Office_Outlook_16x16 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap MailIcon {
            get {
                object obj = ResourceManager.GetObject("MailIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Office_Outlook_16x16_32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap MailSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("MailSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrNetworkCaption {
            get {
                return ResourceManager.GetString("StrNetworkCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// ネットワーク に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrNetwork {
            get {
                return ResourceManager.GetString("StrNetwork", resourceCulture);
            }
        }
        
        /// <summary>
        /// ネットワーク_Small に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NetworkSmallIcon {
            get {
                object obj = ResourceManager.GetObject("NetworkSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Network_16x16 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NetworkIcon {
            get {
                object obj = ResourceManager.GetObject("NetworkIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Network_Medium_16x16_32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NetworkSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("NetworkSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrNoneCaption {
            get {
                return ResourceManager.GetString("StrNoneCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// なし に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrNone {
            get {
                return ResourceManager.GetString("StrNone", resourceCulture);
            }
        }
        
        /// <summary>
        /// 型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NoneSmallIcon {
            get {
                object obj = ResourceManager.GetObject("NoneSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// 型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NoneIcon {
            get {
                object obj = ResourceManager.GetObject("NoneIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// 型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap NoneSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("NoneSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrOperatingSystemCaption {
            get {
                return ResourceManager.GetString("StrOperatingSystemCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// OS に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrOperatingSystem {
            get {
                return ResourceManager.GetString("StrOperatingSystem", resourceCulture);
            }
        }
        
        /// <summary>
        /// OS_Small に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap SystemSmallIcon {
            get {
                object obj = ResourceManager.GetObject("SystemSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Windows_16x16_32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap SystemIcon {
            get {
                object obj = ResourceManager.GetObject("SystemIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Windows_16x16 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap SystemSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("SystemSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// ローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrUSBCaption {
            get {
                return ResourceManager.GetString("StrUSBCaption", resourceCulture);
            }
        }
        
        /// <summary>
        /// USB に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string StrUSB {
            get {
                return ResourceManager.GetString("StrUSB", resourceCulture);
            }
        }
        
        /// <summary>
        /// 汎用 USB ストレージ_Small に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap UsbSmallIcon {
            get {
                object obj = ResourceManager.GetObject("UsbSmallIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Hardware_Disk_USB_32x32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap UsbIcon {
            get {
                object obj = ResourceManager.GetObject("UsbIcon", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        /// Hardware_Disk_USB_16x16_32 に類似した型 System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        internal static global::System.Drawing.Bitmap UsbSmallIcon32 {
            get {
                object obj = ResourceManager.GetObject("UsbSmallIcon32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
