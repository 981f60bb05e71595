using System.Drawing;
using System.Resources;
using Jam.ResourceUtils;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Actions
{
  /// <summary>
  /// Maps the power socket action type and its members to the localized names, descriptions and
  /// icons shown in the settings editor.
  /// </summary>
  public class ActionNetworkPowerSocketResourceMapping : ResourceMapping<ActionNetworkPowerSocket>
  {
    public ActionNetworkPowerSocketResourceMapping()
    {
      DisplayName = ActionNetworkPowerSocketResources.Type_DisplayName;
      Description = ActionNetworkPowerSocketResources.Type_Description;
      // Icons are added in three sizes, 16, 32 and 48 pixels, so the editor can pick the one that
      // fits each view.
      AddIcon(ActionNetworkPowerSocketResources.Type_Icon_16x);
      AddIcon(ActionNetworkPowerSocketResources.Type_Icon_32x);
      AddIcon(ActionNetworkPowerSocketResources.Type_Icon_48x);
      // Each Member call binds one property to its display name and description; a property
      // without a mapping here has no localized label of its own.
      Member(_ => _.Device, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_Device_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_Device_Description;
      });

      Member(_ => _.InterruptDelay, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_InterruptDelay_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_InterruptDelay_Description;
      });

      // The four socket entries follow the same pattern; adding a socket needs a matching
      // property, a resource pair and a metadata entry.
      Member(_ => _.PowerSocket1, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_PowerSocket1_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_PowerSocket1_Description;
      });
      Member(_ => _.PowerSocket2, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_PowerSocket2_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_PowerSocket2_Description;
      });
      Member(_ => _.PowerSocket3, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_PowerSocket3_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_PowerSocket3_Description;
      });
      Member(_ => _.PowerSocket4, i =>
      {
        i.DisplayName = ActionNetworkPowerSocketResources.Property_PowerSocket4_DisplayName;
        i.Description = ActionNetworkPowerSocketResources.Property_PowerSocket4_Description;
      });
    }
  }
  /// <summary>
  /// Strongly typed access to the ActionNetworkPowerSocketResources resource file; each property
  /// looks up one key by name.
  /// </summary>
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
  public class ActionNetworkPowerSocketResources
  {
    /// <summary>
    /// Created lazily on first access and then reused for every lookup.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceMan;

    /// <summary>
    /// Null unless set, in which case lookups use the current thread's UI culture.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;
    internal ActionNetworkPowerSocketResources() { }

    /// <summary>
    ///   Returns the cached ResourceManager instance used by this class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Resources.ResourceManager ResourceManager
    {
      get
      {
        // The check and assignment are not locked, so two threads may each build a manager; the
        // last one stored is kept and both resolve the same resources.
        if (object.ReferenceEquals(resourceMan, null))
        {
          // The base name must match the embedded resource's namespace and file name, or every
          // lookup fails at run time.
          global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Actions.ActionNetworkPowerSocketResources", typeof(ActionNetworkPowerSocketResources).Assembly);
          resourceMan = temp;
        }
        return resourceMan;
      }
    }

    /// <summary>
    ///   Overrides the current thread's CurrentUICulture property for all
    ///   resource lookups using this strongly typed resource class.
    /// </summary>
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public static global::System.Globalization.CultureInfo Culture
    {
      get
      {
        return resourceCulture;
      }
      set
      {
        resourceCulture = value;
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket settings.
    /// </summary>
    public static string Group_SocketSettings
    {
      get
      {
        // Each getter looks up its key at call time, so a change of Culture takes effect on the
        // next read.
        return ResourceManager.GetString("Group_SocketSettings", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to The sentinel device used to control power.
    /// </summary>
    public static string Property_Device_Description
    {
      get
      {
        return ResourceManager.GetString("Property_Device_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Sentinel device.
    /// </summary>
    public static string Property_Device_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_Device_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to The measurement time interval and the interrupt time between two jobs.
    /// </summary>
    public static string Property_InterruptDelay_Description
    {
      get
      {
        return ResourceManager.GetString("Property_InterruptDelay_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Interrupt Delay.
    /// </summary>
    public static string Property_InterruptDelay_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_InterruptDelay_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Setting for socket 1.
    /// </summary>
    public static string Property_PowerSocket1_Description
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket1_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket 1.
    /// </summary>
    public static string Property_PowerSocket1_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket1_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Setting for socket 2.
    /// </summary>
    public static string Property_PowerSocket2_Description
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket2_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket 2.
    /// </summary>
    public static string Property_PowerSocket2_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket2_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Setting for socket 3.
    /// </summary>
    public static string Property_PowerSocket3_Description
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket3_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket 3.
    /// </summary>
    public static string Property_PowerSocket3_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket3_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Setting for socket 4.
    /// </summary>
    public static string Property_PowerSocket4_Description
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket4_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket 4.
    /// </summary>
    public static string Property_PowerSocket4_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Property_PowerSocket4_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Executes the power in the device..
    /// </summary>
    public static string String_ExecuteDescription
    {
      // The stored text of this entry ends with an extra full stop, unlike Type_Description.
      get
      {
        return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Executes the power in the device.
    /// </summary>
    public static string Type_Description
    {
      get
      {
        return ResourceManager.GetString("Type_Description", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to Socket (network).
    /// </summary>
    public static string Type_DisplayName
    {
      get
      {
        return ResourceManager.GetString("Type_DisplayName", resourceCulture);
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_16x
    {
      get
      {
        // GetObject returns null when the key is absent, and the cast then yields a null Bitmap
        // rather than throwing.
        object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_32x
    {
      get
      {
        object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized resource of type System.Drawing.Bitmap.
    /// </summary>
    public static System.Drawing.Bitmap Type_Icon_48x
    {
      get
      {
        object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
        return ((System.Drawing.Bitmap)(obj));
      }
    }

    /// <summary>
    ///   Looks up a localized string similar to At least one action or setting  of the device need to be defined.
    /// </summary>
    public static string Validation_Device_NotNull
    {
      // Used as the message for the non-null Device check in the socket settings group.
      get
      {
        return ResourceManager.GetString("Validation_Device_NotNull", resourceCulture);
      }
    }
  }
}
