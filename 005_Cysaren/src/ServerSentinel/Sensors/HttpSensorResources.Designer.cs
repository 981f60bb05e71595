namespace Cysaren.ServerSentinel.Sensors {
  /// <summary>
  ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
  /// </summary>
  // Diese Klasse wurde automatisch von der StronglyTypedResourceBuilder-Klasse
  // über ein Tool wie ResGen oder Visual Studio automatisch generiert.
  // Um Ă„nderungen hinzuzufĂĽgen oder zu entfernen, bearbeiten Sie die .ResX-Datei und fĂĽhren Sie dann ResGen
  // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  public class HttpSensorResources {
    
    private static global::System.Resources.ResourceManager manager;
    
    private static global::System.Globalization.CultureInfo manCulture;
    
    internal HttpSensorResources() {
    }
    
    /// <summary>
    ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager {
      get {
        if ((manager == null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::pg.ihs(34615), typeof(HttpSensorResources).Assembly);
          manager = temp;
        }
        return manager;
      }
    }
    
    /// <summary>
    ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
    ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture {
      get {
        return manCulture;
      }
      set {
        manCulture = value;
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Group_HttpSettings&quot;).
    /// </summary>
    public static string Group_HttpSettings {
      get {
        return ResourceManager.GetString(global::pg.ihs(34528), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Group_ParsingSettings&quot;).
    /// </summary>
    public static string Group_ParsingSettings {
      get {
        return ResourceManager.GetString(global::pg.ihs(34549), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Hint_InvalidURL&quot;).
    /// </summary>
    public static string Hint_InvalidURL {
      get {
        return ResourceManager.GetString(global::pg.ihs(34463), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Hint_PleaseDefineUniqueNames&quot;).
    /// </summary>
    public static string Hint_PleaseDefineUniqueNames {
      get {
        return ResourceManager.GetString(global::pg.ihs(34479), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_Delete_Regex_Header&quot;).
    /// </summary>
    public static string Notification_Delete_Regex_Header {
      get {
        return ResourceManager.GetString(global::pg.ihs(34378), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_Delete_Regex_Message&quot;).
    /// </summary>
    public static string Notification_Delete_Regex_Message {
      get {
        return ResourceManager.GetString(global::pg.ihs(34409), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_Regex0TimeoutWhileAnalyzingWebcontents&quot;).
    /// </summary>
    public static string Notification_Regex_Timeout {
      get {
        return ResourceManager.GetString(global::pg.ihs(34319), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Credential_Description&quot;).
    /// </summary>
    public static string Property_Credential_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(38808), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Credential_DisplayName&quot;).
    /// </summary>
    public static string Property_Credential_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(38840), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DownloadBytes_Description&quot;).
    /// </summary>
    public static string Property_DownloadBytes_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34324), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DownloadBytes_DisplayName&quot;).
    /// </summary>
    public static string Property_DownloadBytes_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34249), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DownloadRange_Description&quot;).
    /// </summary>
    public static string Property_DownloadRange_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34286), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DownloadRange_DisplayName&quot;).
    /// </summary>
    public static string Property_DownloadRange_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34179), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_HashFunction_Description&quot;).
    /// </summary>
    public static string Property_HashFunction_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34208), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Information_Description&quot;).
    /// </summary>
    public static string Property_Information_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34118), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Information_DisplayName&quot;).
    /// </summary>
    public static string Property_Information_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34149), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_PersistContent_Description&quot;).
    /// </summary>
    public static string Property_PersistContent_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34723), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_PersistContent_DisplayName&quot;).
    /// </summary>
    public static string Property_PersistContent_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34631), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_RegularExpressions_Description&quot;).
    /// </summary>
    public static string Property_RegularExpressions_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34052), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_RegularExpressions_DisplayName&quot;).
    /// </summary>
    public static string Property_RegularExpressions_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34108), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Timeout_Description&quot;).
    /// </summary>
    public static string Property_Timeout_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(34004), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Timeout_DisplayName&quot;).
    /// </summary>
    public static string Property_Timeout_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(34039), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_URL_Description&quot;).
    /// </summary>
    public static string Property_URL_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33938), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_URL_DisplayName&quot;).
    /// </summary>
    public static string Property_URL_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33977), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;String_ClassspecifierParsedHTTPPrefix&quot;).
    /// </summary>
    public static string String_ClassspecifierParsedHTTPPrefix {
      get {
        return ResourceManager.GetString(global::pg.ihs(33856), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;String_HttpSensorInformation&quot;).
    /// </summary>
    public static string String_HttpSensorInformation {
      get {
        return ResourceManager.GetString(global::pg.ihs(33914), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Type_Description&quot;).
    /// </summary>
    public static string Type_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(38668), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Type_DisplayName&quot;).
    /// </summary>
    public static string Type_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(39686), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetObject(&quot;Type_Icon_16x&quot;).
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_16x {
      get {
        object obj = ResourceManager.GetObject(global::pg.ihs(38675), manCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   resourceManager.GetObject(&quot;Type_Icon_32x&quot;).
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_32x {
      get {
        object obj = ResourceManager.GetObject(global::pg.ihs(38701), manCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   resourceManager.GetObject(&quot;Type_Icon_48x&quot;).
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_48x {
      get {
        object obj = ResourceManager.GetObject(global::pg.ihs(38719), manCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Warning_Regex0IsNotCorrect&quot;).
    /// </summary>
    public static string Warning_Regex0IsNotCorrect {
      get {
        return ResourceManager.GetString(global::pg.ihs(33797), manCulture);
      }
    }
  }
}
