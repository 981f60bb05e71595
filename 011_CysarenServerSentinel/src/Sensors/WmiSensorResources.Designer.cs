namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	internal class WmiSensorResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;

		internal WmiSensorResources()
		{
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if(object.ReferenceEquals(WmiSensorResources.resourceMan, null))
					WmiSensorResources.resourceMan = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Sensors.WmiSensorResources", typeof(WmiSensorResources).Assembly);
				return WmiSensorResources.resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return WmiSensorResources.resourceCulture;
			}
			set
			{
				WmiSensorResources.resourceCulture = value;
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Management.
		///</summary>
		internal static string Group_ManagementSettings
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Group_ManagementSettings", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Credential to use when connecting to a remote computer. Leave null to use current credential..
		///</summary>
		internal static string Property_Credential_Description
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_Credential_Description", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Credential.
		///</summary>
		internal static string Property_Credential_DisplayName
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_Credential_DisplayName", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Overrides &apos;Query&apos; and &apos;UncHost&apos; if set..
		///</summary>
		internal static string Property_ManagementPath_Description
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_ManagementPath_Description", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to ManagementPath.
		///</summary>
		internal static string Property_ManagementPath_DisplayName
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_ManagementPath_DisplayName", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Wmi query string..
		///</summary>
		internal static string Property_Query_Description
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_Query_Description", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Query.
		///</summary>
		internal static string Property_Query_DisplayName
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_Query_DisplayName", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to The UNC name of the remote computer WMI namespace, for example \\HostName\root\cimv2.
		///&apos;Query&apos; must also be set..
		///</summary>
		internal static string Property_UncHost_Description
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_UncHost_Description", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to UncHost.
		///</summary>
		internal static string Property_UncHost_DisplayName
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Property_UncHost_DisplayName", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Executes a WQL query using the remote WMI namespace..
		///</summary>
		internal static string Type_Description
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Type_Description", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized string similar to Executes a WQL query using the remote WMI namespace..
		///</summary>
		internal static string Type_DisplayName
		{
			get
			{
				return WmiSensorResources.ResourceManager.GetString("Type_DisplayName", WmiSensorResources.Culture);
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		///</summary>
		internal static System.Drawing.Bitmap Type_Icon_16x
		{
			get
			{
				object obj = WmiSensorResources.ResourceManager.GetObject("Type_Icon_16x", WmiSensorResources.Culture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		///</summary>
		internal static System.Drawing.Bitmap Type_Icon_32x
		{
			get
			{
				object obj = WmiSensorResources.ResourceManager.GetObject("Type_Icon_32x", WmiSensorResources.Culture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}

		/// <summary>
		///   Looks up a localized resource of type System.Drawing.Bitmap.
		///</summary>
		internal static System.Drawing.Bitmap Type_Icon_48x
		{
			get
			{
				object obj = WmiSensorResources.ResourceManager.GetObject("Type_Icon_48x", WmiSensorResources.Culture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
	}
}
