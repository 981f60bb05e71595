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
  internal class DiskSensorDataResources {
    
    private static global::System.Resources.ResourceManager manager;
    
    private static global::System.Globalization.CultureInfo manCulture;
    
    internal DiskSensorDataResources() {
    }
    
    /// <summary>
    ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if ((manager == null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::pg.ihs(33311), typeof(DiskSensorDataResources).Assembly);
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
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        return manCulture;
      }
      set {
        manCulture = value;
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;FilterSize_Description&quot;).
    /// </summary>
    internal static string FilterSize_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33228), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;FilterSize_DisplayName&quot;).
    /// </summary>
    internal static string FilterSize_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33248), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_UsedMoreThanPercent_Header&quot;).
    /// </summary>
    internal static string Notification_UsedMoreThanPercent_Header {
      get {
        return ResourceManager.GetString(global::pg.ihs(33156), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_UsedMoreThanPercent_Message&quot;).
    /// </summary>
    internal static string Notification_UsedMoreThanPercent_Message {
      get {
        return ResourceManager.GetString(global::pg.ihs(33189), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_UsedMoreThanSize_Header&quot;).
    /// </summary>
    internal static string Notification_UsedMoreThanSize_Header {
      get {
        return ResourceManager.GetString(global::pg.ihs(33094), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_UsedMoreThanSize_Message&quot;).
    /// </summary>
    internal static string Notification_UsedMoreThanSize_Message {
      get {
        return ResourceManager.GetString(global::pg.ihs(33146), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DriveName_Description&quot;).
    /// </summary>
    internal static string Property_DriveName_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33054), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_DriveName_DisplayName&quot;).
    /// </summary>
    internal static string Property_DriveName_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33074), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Filter_Description&quot;).
    /// </summary>
    internal static string Property_Filter_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(32982), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Filter_DisplayName&quot;).
    /// </summary>
    internal static string Property_Filter_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33014), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Persist_Description&quot;).
    /// </summary>
    internal static string Property_Persist_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(32918), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Persist_DisplayName&quot;).
    /// </summary>
    internal static string Property_Persist_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(32951), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Type_Description&quot;).
    /// </summary>
    internal static string Type_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(38668), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Type_DisplayName&quot;).
    /// </summary>
    internal static string Type_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(39686), manCulture);
      }
    }
  }
}
