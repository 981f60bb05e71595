namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Pop3SensorDataResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Pop3SensorDataResources()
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
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.Pop3SensorDataResources", typeof(Pop3SensorDataResources).Assembly);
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
		
		internal static string Property_ExtendedCapabilities_Description
		{
			get
			{
				return ResourceManager.GetString("Property_ExtendedCapabilities_Description", resourceCulture);
			}
		}
		
		internal static string Property_ExtendedCapabilities_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_ExtendedCapabilities_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_GreetingsText_Description
		{
			get
			{
				return ResourceManager.GetString("Property_GreetingsText_Description", resourceCulture);
			}
		}
		
		internal static string Property_GreetingsText_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_GreetingsText_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_NumberOfMessagesTotal_Description
		{
			get
			{
				return ResourceManager.GetString("Property_NumberOfMessagesTotal_Description", resourceCulture);
			}
		}
		
		internal static string Property_NumberOfMessagesTotal_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_NumberOfMessagesTotal_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SizeMessagesTotal_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SizeMessagesTotal_Description", resourceCulture);
			}
		}
		
		internal static string Property_SizeMessagesTotal_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SizeMessagesTotal_DisplayName", resourceCulture);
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
	}
}
