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

    /// <summary>
    ///   Looks up a localized string similar to Disk sensor data.
    /// </summary>
    internal static string DisplayNameDiskSensData {
        get {
            return ResourceManager.GetString("DisplayNameDiskSensData", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The space of a disk..
    /// </summary>
    internal static string DescriptionDiskSensData {
        get {
            return ResourceManager.GetString("DescriptionDiskSensData", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Available bytes.
    /// </summary>
    internal static string DisplayNameAvailableBytes {
        get {
            return ResourceManager.GetString("DisplayNameAvailableBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The bytes available to the user..
    /// </summary>
    internal static string DescriptionAvailableBytes {
        get {
            return ResourceManager.GetString("DescriptionAvailableBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Free bytes.
    /// </summary>
    internal static string DisplayNameFreeBytes {
        get {
            return ResourceManager.GetString("DisplayNameFreeBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The free bytes of the disk..
    /// </summary>
    internal static string DescriptionFreeBytes {
        get {
            return ResourceManager.GetString("DescriptionFreeBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Total bytes.
    /// </summary>
    internal static string DisplayNameTotalBytes {
        get {
            return ResourceManager.GetString("DisplayNameTotalBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The size of the disk..
    /// </summary>
    internal static string DescriptionTotalBytes {
        get {
            return ResourceManager.GetString("DescriptionTotalBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Used bytes.
    /// </summary>
    internal static string DisplayNameUsedBytes {
        get {
            return ResourceManager.GetString("DisplayNameUsedBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The used bytes of the disk..
    /// </summary>
    internal static string DescriptionUsedBytes {
        get {
            return ResourceManager.GetString("DescriptionUsedBytes", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Free (%).
    /// </summary>
    internal static string DisplayNameFreePercentage {
        get {
            return ResourceManager.GetString("DisplayNameFreePercentage", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The free space in percent..
    /// </summary>
    internal static string DescriptionFreePercentage {
        get {
            return ResourceManager.GetString("DescriptionFreePercentage", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to Used (%).
    /// </summary>
    internal static string DisplayNamePercentageUsed {
        get {
            return ResourceManager.GetString("DisplayNamePercentageUsed", manCulture);
        }
    }

    /// <summary>
    ///   Looks up a localized string similar to The used space in percent..
    /// </summary>
    internal static string DescriptionPercentageUsed {
        get {
            return ResourceManager.GetString("DescriptionPercentageUsed", manCulture);
        }
    }
  }
}
