#pragma warning disable 1591

namespace Cysaren.ServerSentinel.Properties {
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal class Resources {
        private static global::System.Resources.ResourceManager _resMgr;
        
        private static global::System.Globalization.CultureInfo _resCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Ruft die zwischengespeicherte ResourceManager-Instanz ab, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resMgr, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(StringLookup.Get(17722), typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        /// <summary>
        ///   Überschreibt die aktuelle CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return _resCulture;
            }
            set {
                _resCulture = value;
            }
        }
        
        internal static string Access {
            get {
                return ResourceManager.GetString(StringLookup.Get(17746), _resCulture);
            }
        }
        
        internal static string ExceptionSnmpNoOids {
            get {
                return ResourceManager.GetString("ExceptionSnmpNoOids", _resCulture);
            }
        }
        
        internal static string StringResource1 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17749), _resCulture);
            }
        }
        
        internal static string StringResource2 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17730), _resCulture);
            }
        }
        
        internal static string StringResource3 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17784), _resCulture);
            }
        }
        
        internal static string StringResource4 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17777), _resCulture);
            }
        }
        
        internal static string StringResource5 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17761), _resCulture);
            }
        }
        
        internal static string StringResource6 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17558), _resCulture);
            }
        }
        
        internal static string StringResource7 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17539), _resCulture);
            }
        }
        
        internal static string StringResource8 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17597), _resCulture);
            }
        }
        
        internal static string StringResource9 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17627), _resCulture);
            }
        }
        
        internal static string StringResource10 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17608), _resCulture);
            }
        }
        
        internal static string StringResource11 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17642), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource1 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17434), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource2 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17427), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource3 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17431), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource4 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17411), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource5 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17470), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource12 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17450), _resCulture);
            }
        }
        
        internal static string StringResource13 {
            get {
                return ResourceManager.GetString(StringLookup.Get(27101), _resCulture);
            }
        }
        
        internal static string StringResource14 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17496), _resCulture);
            }
        }
        
        internal static string StringResource15 {
            get {
                return ResourceManager.GetString(StringLookup.Get(31676), _resCulture);
            }
        }
        
        internal static string StringResource16 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17529), _resCulture);
            }
        }
        
        internal static string StringResource17 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18332), _resCulture);
            }
        }
        
        internal static string StringResource18 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18311), _resCulture);
            }
        }
        
        internal static string StringResource19 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18394), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource6 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(18376), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource20 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18373), _resCulture);
            }
        }
        
        internal static string StringResource21 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18419), _resCulture);
            }
        }
        
        internal static string StringResource22 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18414), _resCulture);
            }
        }
        
        internal static string StringResource23 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18202), _resCulture);
            }
        }
        
        internal static string StringResource24 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18191), _resCulture);
            }
        }
        
        internal static string StringResource25 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18227), _resCulture);
            }
        }
        
        internal static string StringResource26 {
            get {
                return ResourceManager.GetString(StringLookup.Get(19156), _resCulture);
            }
        }
        
        internal static string StringResource27 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18215), _resCulture);
            }
        }
        
        internal static string StringResource28 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18249), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource7 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(18247), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource29 {
            get {
                return ResourceManager.GetString(StringLookup.Get(27041), _resCulture);
            }
        }
        
        internal static string StringResource30 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18301), _resCulture);
            }
        }
        
        internal static string StringResource31 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18277), _resCulture);
            }
        }
        
        internal static string StringResource32 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18094), _resCulture);
            }
        }
        
        internal static string StringResource33 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18085), _resCulture);
            }
        }
        
        internal static string StringResource34 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18170), _resCulture);
            }
        }
        
        internal static string StringResource35 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18167), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource8 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(18157), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource36 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18148), _resCulture);
            }
        }
        
        internal static string StringResource37 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17949), _resCulture);
            }
        }
        
        internal static string StringResource38 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17933), _resCulture);
            }
        }
        
        internal static string StringResource39 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17969), _resCulture);
            }
        }
        
        internal static string StringResource40 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17965), _resCulture);
            }
        }
        
        internal static string StringResource41 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18014), _resCulture);
            }
        }
        
        internal static string StringResource42 {
            get {
                return ResourceManager.GetString(StringLookup.Get(27078), _resCulture);
            }
        }
        
        internal static string StringResource43 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18004), _resCulture);
            }
        }
        
        internal static string StringResource44 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18033), _resCulture);
            }
        }
        
        internal static string StringResource45 {
            get {
                return ResourceManager.GetString(StringLookup.Get(18021), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource9 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(16777), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource46 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16771), _resCulture);
            }
        }
        
        internal static string StringResource47 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16830), _resCulture);
            }
        }
        
        internal static string StringResource48 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16852), _resCulture);
            }
        }
        
        internal static string StringResource49 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16890), _resCulture);
            }
        }
        
        internal static string StringResource50 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16670), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource10 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(16691), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource11 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(16692), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource51 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16687), _resCulture);
            }
        }
        
        internal static string StringResource52 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16677), _resCulture);
            }
        }
        
        internal static string StringResource53 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16722), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource12 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(16711), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource54 {
            get {
                return ResourceManager.GetString(StringLookup.Get(19153), _resCulture);
            }
        }
        
        internal static string StringResource55 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16760), _resCulture);
            }
        }
        
        internal static string StringResource56 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16747), _resCulture);
            }
        }
        
        internal static string StringResource57 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16739), _resCulture);
            }
        }
        
        internal static string StringResource58 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16529), _resCulture);
            }
        }
        
        internal static string StringResource59 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16514), _resCulture);
            }
        }
        
        internal static string StringResource60 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16548), _resCulture);
            }
        }
        
        internal static string StringResource61 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16618), _resCulture);
            }
        }
        
        internal static string StringResource62 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16396), _resCulture);
            }
        }
        
        internal static string StringResource63 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16466), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource13 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(16483), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource64 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16484), _resCulture);
            }
        }
        
        internal static string StringResource65 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17308), _resCulture);
            }
        }
        
        internal static string StringResource66 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17301), _resCulture);
            }
        }
        
        internal static string StringResource67 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17283), _resCulture);
            }
        }
        
        internal static string StringResource68 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17330), _resCulture);
            }
        }
        
        internal static string StringResource69 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17323), _resCulture);
            }
        }
        
        internal static string StringResource70 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17316), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource14 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17366), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource71 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17353), _resCulture);
            }
        }
        
        internal static string StringResource72 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17351), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource15 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17384), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource73 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17379), _resCulture);
            }
        }
        
        internal static string StringResource74 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17168), _resCulture);
            }
        }
        
        internal static string StringResource75 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17166), _resCulture);
            }
        }
        
        internal static string StringResource76 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17211), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource16 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17204), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource17 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17195), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource77 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17184), _resCulture);
            }
        }
        
        internal static string StringResource78 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17228), _resCulture);
            }
        }
        
        internal static string StringResource79 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17221), _resCulture);
            }
        }
        
        internal static string StringResource80 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17262), _resCulture);
            }
        }
        
        internal static string StringResource81 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17251), _resCulture);
            }
        }
        
        internal static string StringResource82 {
            get {
                return ResourceManager.GetString(StringLookup.Get(31729), _resCulture);
            }
        }
        
        internal static string StringResource83 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17049), _resCulture);
            }
        }
        
        internal static string StringResource84 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17038), _resCulture);
            }
        }
        
        internal static string StringResource85 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17082), _resCulture);
            }
        }
        
        internal static string StringResource86 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17076), _resCulture);
            }
        }
        
        internal static string StringResource87 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17114), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource18 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17105), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource88 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17097), _resCulture);
            }
        }
        
        internal static string StringResource89 {
            get {
                return ResourceManager.GetString(StringLookup.Get(26909), _resCulture);
            }
        }
        
        internal static string StringResource90 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17088), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource19 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(17147), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string StringResource91 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17136), _resCulture);
            }
        }
        
        internal static string StringResource92 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17132), _resCulture);
            }
        }
        
        internal static string StringResource93 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16914), _resCulture);
            }
        }
        
        internal static string StringResource94 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16952), _resCulture);
            }
        }
        
        internal static string StringResource95 {
            get {
                return ResourceManager.GetString(StringLookup.Get(16985), _resCulture);
            }
        }
        
        internal static string StringResource96 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17022), _resCulture);
            }
        }
        
        internal static string StringResource97 {
            get {
                return ResourceManager.GetString(StringLookup.Get(17004), _resCulture);
            }
        }
        
        internal static string StringResource98 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23967), _resCulture);
            }
        }
        
        internal static string StringResource99 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23939), _resCulture);
            }
        }
        
        internal static string StringResource100 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23991), _resCulture);
            }
        }
        
        internal static string StringResource101 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23973), _resCulture);
            }
        }
        
        internal static string StringResource102 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24022), _resCulture);
            }
        }
        
        internal static string StringResource103 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24004), _resCulture);
            }
        }
        
        internal static string StringResource104 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24048), _resCulture);
            }
        }
        
        internal static string StringResource105 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24034), _resCulture);
            }
        }
        
        internal static string StringResource106 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23826), _resCulture);
            }
        }
        
        internal static string StringResource107 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23814), _resCulture);
            }
        }
        
        internal static string StringResource108 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23848), _resCulture);
            }
        }
        
        internal static string StringResource109 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23846), _resCulture);
            }
        }
        
        internal static string StringResource110 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23890), _resCulture);
            }
        }
        
        internal static string StringResource111 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23893), _resCulture);
            }
        }
        
        internal static string StringResource112 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23874), _resCulture);
            }
        }
        
        internal static string StringResource113 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23922), _resCulture);
            }
        }
        
        internal static string StringResource114 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23914), _resCulture);
            }
        }
        
        internal static string StringResource115 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23905), _resCulture);
            }
        }
        
        internal static string StringResource116 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23709), _resCulture);
            }
        }
        
        internal static string StringResource117 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23737), _resCulture);
            }
        }
        
        internal static string StringResource118 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23771), _resCulture);
            }
        }
        
        internal static string StringResource119 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23801), _resCulture);
            }
        }
        
        internal static string StringResource120 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23581), _resCulture);
            }
        }
        
        internal static string StringResource121 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23566), _resCulture);
            }
        }
        
        internal static string StringResource122 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23559), _resCulture);
            }
        }
        
        internal static string StringResource123 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23612), _resCulture);
            }
        }
        
        internal static string StringResource124 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23607), _resCulture);
            }
        }
        
        internal static string StringResource125 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23598), _resCulture);
            }
        }
        
        internal static string StringResource126 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23585), _resCulture);
            }
        }
        
        internal static string StringResource127 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23645), _resCulture);
            }
        }
        
        internal static string StringResource128 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23621), _resCulture);
            }
        }
        
        internal static string StringResource129 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23669), _resCulture);
            }
        }
        
        internal static string StringResource130 {
            get {
                return ResourceManager.GetString(StringLookup.Get(23653), _resCulture);
            }
        }
        
        internal static string StringResource131 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24469), _resCulture);
            }
        }
        
        internal static string StringResource132 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24453), _resCulture);
            }
        }
        
        internal static string StringResource133 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24511), _resCulture);
            }
        }
        
        internal static string StringResource134 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24503), _resCulture);
            }
        }
        
        internal static string StringResource135 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24539), _resCulture);
            }
        }
        
        internal static string StringResource136 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24533), _resCulture);
            }
        }
        
        internal static string StringResource137 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24526), _resCulture);
            }
        }
        
        internal static string StringResource138 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24517), _resCulture);
            }
        }
        
        internal static string StringResource139 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24556), _resCulture);
            }
        }
        
        internal static string StringResource140 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24549), _resCulture);
            }
        }
        
        internal static string StringResource141 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24334), _resCulture);
            }
        }
        
        internal static string StringResource142 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24320), _resCulture);
            }
        }
        
        internal static string StringResource143 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24383), _resCulture);
            }
        }
        
        internal static string StringResource144 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24358), _resCulture);
            }
        }
        
        internal static string StringResource145 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24401), _resCulture);
            }
        }
        
        internal static string StringResource146 {
            get {
                return ResourceManager.GetString(StringLookup.Get(27048), _resCulture);
            }
        }
        
        internal static string StringResource147 {
            get {
                return ResourceManager.GetString(StringLookup.Get(31722), _resCulture);
            }
        }
        
        internal static string StringResource148 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24390), _resCulture);
            }
        }
        
        internal static string StringResource149 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24426), _resCulture);
            }
        }
        
        internal static string StringResource150 {
            get {
                return ResourceManager.GetString(StringLookup.Get(24418), _resCulture);
            }
        }
        
        internal static System.Drawing.Bitmap ImageResource20 {
            get {
                object obj = ResourceManager.GetObject(StringLookup.Get(24220), _resCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
namespace Cysaren.ServerSentinel.General
{
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public static class SnmpUtils
    {
        public static bool IsTestEnvironment()
        {
            string testLocation = StringLookup.Get(24212);
        
        
            return Application.StartupPath.Contains(testLocation);
        }
        
        public static string CleanupTypeString(string pText)
        {
            if (pText == null)
            {
                return string.Empty;
            }
        
            Regex vRegex = new Regex(StringLookup.Get(24254), RegexOptions.Compiled);
            return vRegex.Replace(pText, string.Empty);
        }
        
        public static string FormatSubnet(string pValue)
        {
            string vResult;
            var vSegments = pValue.Split('/');
            string vLastOctect = vSegments[1];
            var vFirstSegments =  vSegments[0].Split('.');
            if (vFirstSegments.Length == 1)
            {
                string vFirstResult = vFirstSegments[0] + StringLookup.Get(24233);
                vResult = vFirstResult;
            }
            else if (vFirstSegments.Length == 2)
            {
                vResult = vFirstSegments[0] + StringLookup.Get(31544) + vFirstSegments[1] + StringLookup.Get(24224);
            }
            else if (vFirstSegments.Length == 3)
            {
                vResult = vFirstSegments[0] + StringLookup.Get(31544) + vFirstSegments[1] + StringLookup.Get(31544) + vFirstSegments[2] + StringLookup.Get(29627);
            }
            else if (vFirstSegments.Length == 4)
            {
                vResult = vFirstSegments[0] + StringLookup.Get(31544) + vFirstSegments[1] + StringLookup.Get(31544) + vFirstSegments[2] + StringLookup.Get(31544) + vFirstSegments[3]; 
            }
            else
            {
                vResult = string.Empty;
            }
        
            var vFinalResult = vResult + StringLookup.Get(24229) + vLastOctect;
            return vFinalResult;
        }
        public static string MapSnmpDataTyp(int pValue)
        {
            switch (pValue)
            {
                case 2:
                    return Properties.Resources.StringResource109;
                case 4:
                    return Properties.Resources.StringResource112;
                case 5:
                    return Properties.Resources.StringResource111;
                case 6:
                    return Properties.Resources.StringResource113;
                case 64:
                    return Properties.Resources.StringResource110;
                case 65:
                    return Properties.Resources.StringResource103;
                case 66:
                    return Properties.Resources.StringResource108;
                case 67:
                    return Properties.Resources.StringResource120;
                case 68:
                    return Properties.Resources.StringResource114;
                case 70:
                    return Properties.Resources.StringResource104;
                case 71:
                    return Properties.Resources.StringResource122;
            }
        
            return StringLookup.Get(24283);
        }
    }
}
namespace Cysaren.ServerSentinel.Container
{
    using Cysaren.ExtensionMethods;
    using Cysaren.ServerSentinel.SNMP.Adapter;
    using Cysaren.ServerSentinel.SNMP.MIB;

    public class OidNode
    {
        public OidNode(string pOid, SnmpData pData) : this(pOid, pData, null, null, null)
        {
        }
        /// <summary>
        /// An identifier to ask for, with no data yet.
        /// </summary>
        public OidNode(string pOid) : this(pOid, null)
        {
        }
        public OidNode(string pOid, SnmpData pData, string pName, string pDescription, Access? pAccess)
        {
            Oid = pOid.StartsWith(StringLookup.Get(31544)) ? pOid.Substring(1) : pOid;
            Data = pData;
            Description = pDescription;
            AccessEnum = pAccess;
            Name = pName;
        }
        protected bool Equals(OidNode pOther)
        {
            return string.Equals(Oid, pOther.Oid);
        }
        public string Oid { get; }
        public string Name { get; set; }
        public SnmpData Data { get; set; }
        public string Description { get; set; }
        public Access? AccessEnum { get; set; }
        public string Access => AccessEnum?.GetDisplayName();
        public string Datatype => Data.Datatype.ToString();
        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="pObject">The object to compare with the current object.</param>
        /// <returns>
        ///   <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object pObject)
        {
            if (pObject is null)
            {
                return false;
            }
            if (ReferenceEquals(this, pObject))
            {
                return true;
            }
            return pObject.GetType() == GetType() && Equals((OidNode) pObject);
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            var vOid = Oid;
            return vOid != null ? vOid.GetHashCode() : 0;
        }
    }
}
