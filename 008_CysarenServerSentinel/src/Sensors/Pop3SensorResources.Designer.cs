namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Pop3SensorResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pop3SensorResources()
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
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.Pop3SensorResources", typeof(Pop3SensorResources).Assembly);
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
		
		internal static string Error_NoUserCapability
		{
			get
			{
				return ResourceManager.GetString("Error_NoUserCapability", resourceCulture);
			}
		}
		
		internal static string Exception_IncomingMailServerIsNotReachable
		{
			get
			{
				return ResourceManager.GetString("Exception_IncomingMailServerIsNotReachable", resourceCulture);
			}
		}
		
		internal static string Exception_NoSupportOfTLS
		{
			get
			{
				return ResourceManager.GetString("Exception_NoSupportOfTLS", resourceCulture);
			}
		}
		
		internal static string Exception_UnableToCheck0ServerServerReturnsError
		{
			get
			{
				return ResourceManager.GetString("Exception_UnableToCheck0ServerServerReturnsError", resourceCulture);
			}
		}
		
		internal static string Group_POP3Settings
		{
			get
			{
				return ResourceManager.GetString("Group_POP3Settings", resourceCulture);
			}
		}
		
		internal static string Property_Encryption_Description
		{
			get
			{
				return ResourceManager.GetString("Property_Encryption_Description", resourceCulture);
			}
		}
		
		internal static string Property_Encryption_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_Encryption_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_RemoteHost_Description
		{
			get
			{
				return ResourceManager.GetString("Property_RemoteHost_Description", resourceCulture);
			}
		}
		
		internal static string Property_RemoteHost_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_RemoteHost_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_RemotePort_Description
		{
			get
			{
				return ResourceManager.GetString("Property_RemotePort_Description", resourceCulture);
			}
		}
		
		internal static string Property_RemotePort_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_RemotePort_DisplayName", resourceCulture);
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
		
		internal static System.Drawing.Bitmap Type_Icon_16x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Type_Icon_32x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static System.Drawing.Bitmap Type_Icon_48x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		internal static string Warning_CapaFailed
		{
			get
			{
				return ResourceManager.GetString("Warning_CapaFailed", resourceCulture);
			}
		}
	}
}
