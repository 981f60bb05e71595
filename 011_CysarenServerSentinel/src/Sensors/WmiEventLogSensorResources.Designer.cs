namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class WmiEventLogSensorResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal WmiEventLogSensorResources()
		{
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((resourceMan == null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Sensors.WmiEventLogSensorResources", typeof(WmiEventLogSensorResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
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
		
		internal static string Group_EventLogSettings
		{
			get
			{
				return ResourceManager.GetString("Group_EventLogSettings", resourceCulture);
			}
		}
		
		internal static string Group_ManagementSettings
		{
			get
			{
				return ResourceManager.GetString("Group_ManagementSettings", resourceCulture);
			}
		}
		
		internal static string Property_ComputersString_Description
		{
			get
			{
				return ResourceManager.GetString("Property_ComputersString_Description", resourceCulture);
			}
		}
		
		internal static string Property_ComputersString_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_ComputersString_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_EventLevels_Description
		{
			get
			{
				return ResourceManager.GetString("Property_EventLevels_Description", resourceCulture);
			}
		}
		
		internal static string Property_EventLevels_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_EventLevels_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_IDs_Description
		{
			get
			{
				return ResourceManager.GetString("Property_IDs_Description", resourceCulture);
			}
		}
		
		internal static string Property_IDs_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_IDs_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_Keywords_Description
		{
			get
			{
				return ResourceManager.GetString("Property_Keywords_Description", resourceCulture);
			}
		}
		
		internal static string Property_Keywords_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_Keywords_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SourceString_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SourceString_Description", resourceCulture);
			}
		}
		
		internal static string Property_SourceString_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SourceString_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_TargetInstanceLogFiles_Description
		{
			get
			{
				return ResourceManager.GetString("Property_TargetInstanceLogFiles_Description", resourceCulture);
			}
		}
		
		internal static string Property_TargetInstanceLogFiles_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_TargetInstanceLogFiles_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_User_Description
		{
			get
			{
				return ResourceManager.GetString("Property_User_Description", resourceCulture);
			}
		}
		
		internal static string Property_User_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_User_DisplayName", resourceCulture);
			}
		}
		
		internal static string Type_Description
		{
			get
			{
				return ResourceManager.GetString("Type_Description", resourceCulture);
			}
		}
		
		internal static string Type_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Type_DisplayName", resourceCulture);
			}
		}
		
		internal static global::System.Drawing.Bitmap Type_Icon_16x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap Type_Icon_32x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static global::System.Drawing.Bitmap Type_Icon_48x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
