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
  internal class DatabaseSensorDataResources {
    
    private static global::System.Resources.ResourceManager manager;
    
    private static global::System.Globalization.CultureInfo manCulture;
    
    internal DatabaseSensorDataResources() {
    }
    
    /// <summary>
    ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if ((manager == null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::pg.ihs(33826), typeof(DatabaseSensorDataResources).Assembly);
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
    ///   resourceManager.GetString(&quot;Property_ConnectionString_Description&quot;).
    /// </summary>
    internal static string Property_ConnectionString_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33771), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_ConnectionString_DisplayName&quot;).
    /// </summary>
    internal static string Property_ConnectionString_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33783), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Query_Description&quot;).
    /// </summary>
    internal static string Property_Query_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33683), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Query_DisplayName&quot;).
    /// </summary>
    internal static string Property_Query_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33713), manCulture);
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

    /// <summary>
    ///   Looks up a localized string similar to Database sensor data.
    /// </summary>
    internal static string DisplayName {
        get {
            return ResourceManager.GetString("DisplayName", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The result of a database query..
    /// </summary>
    internal static string Description {
        get {
            return ResourceManager.GetString("Description", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Result.
    /// </summary>
    internal static string ResultDisplayName {
        get {
            return ResourceManager.GetString("ResultDisplayName", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The value returned by the query..
    /// </summary>
    internal static string ResultDescription {
        get {
            return ResourceManager.GetString("ResultDescription", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Rows selected.
    /// </summary>
    internal static string RowsSelectedDisplayName {
        get {
            return ResourceManager.GetString("RowsSelectedDisplayName", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The number of rows the query returned..
    /// </summary>
    internal static string RowsSelectedDescription {
        get {
            return ResourceManager.GetString("RowsSelectedDescription", manCulture);
        }
    }
  }
}
