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
  internal class DirectorySensorDataResources {
    
    private static global::System.Resources.ResourceManager manager;
    
    private static global::System.Globalization.CultureInfo manCulture;
    
    internal DirectorySensorDataResources() {
    }
    
    /// <summary>
    ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if ((manager == null)) {
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(global::pg.ihs(33623), typeof(DirectorySensorDataResources).Assembly);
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
    ///   resourceManager.GetString(&quot;Notification_HashReachedThreshold_Header&quot;).
    /// </summary>
    internal static string Notification_HashReachedThreshold_Header {
      get {
        return ResourceManager.GetString(global::pg.ihs(33567), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Notification_HashReachedThreshold_Message&quot;).
    /// </summary>
    internal static string Notification_HashReachedThreshold_Message {
      get {
        return ResourceManager.GetString(global::pg.ihs(33596), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Compares_Description&quot;).
    /// </summary>
    internal static string Property_Compares_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33489), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Compares_DisplayName&quot;).
    /// </summary>
    internal static string Property_Compares_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33525), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Path_Description&quot;).
    /// </summary>
    internal static string Property_Path_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33449), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_Path_DisplayName&quot;).
    /// </summary>
    internal static string Property_Path_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33354), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_SearchPattern_Description&quot;).
    /// </summary>
    internal static string Property_SearchPattern_Description {
      get {
        return ResourceManager.GetString(global::pg.ihs(33387), manCulture);
      }
    }
    
    /// <summary>
    ///   resourceManager.GetString(&quot;Property_SearchPattern_DisplayName&quot;).
    /// </summary>
    internal static string Property_SearchPattern_DisplayName {
      get {
        return ResourceManager.GetString(global::pg.ihs(33393), manCulture);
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
    ///   Looks up a localized string similar to Directory sensor data.
    /// </summary>
    internal static string DisplayNameDirSensData {
        get {
            return ResourceManager.GetString("DisplayNameDirSensData", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The size of a directory..
    /// </summary>
    internal static string DescriptionDirSensData {
        get {
            return ResourceManager.GetString("DescriptionDirSensData", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Allocated size.
    /// </summary>
    internal static string DisplayNameAllocatedSize {
        get {
            return ResourceManager.GetString("DisplayNameAllocatedSize", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The space the directory takes on the disk..
    /// </summary>
    internal static string DescriptionAllocatedSize {
        get {
            return ResourceManager.GetString("DescriptionAllocatedSize", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Directories.
    /// </summary>
    internal static string DisplayNameDirectoryCount {
        get {
            return ResourceManager.GetString("DisplayNameDirectoryCount", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The number of directories..
    /// </summary>
    internal static string DescriptionDirectoryCount {
        get {
            return ResourceManager.GetString("DescriptionDirectoryCount", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Files.
    /// </summary>
    internal static string DisplayNameFileCount {
        get {
            return ResourceManager.GetString("DisplayNameFileCount", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The number of files..
    /// </summary>
    internal static string DescriptionFileCount {
        get {
            return ResourceManager.GetString("DescriptionFileCount", manCulture);
        }
    }
  }
}
