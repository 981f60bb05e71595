namespace Cysaren.ServerSentinel.Sensors
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class MailFlowSensorResources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal MailFlowSensorResources()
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
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Jam.ServerSentinel.Sensors.MailFlowSensorResources", typeof(MailFlowSensorResources).Assembly);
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
		
		internal static string Error_EMailHasNotArrived
		{
			get
			{
				return ResourceManager.GetString("Error_EMailHasNotArrived", resourceCulture);
			}
		}
		
		internal static string Error_Pop3SensorNoSupportOfTLS
		{
			get
			{
				return ResourceManager.GetString("Error_Pop3SensorNoSupportOfTLS", resourceCulture);
			}
		}
		
		internal static string Group_IncomingMailServerSettings
		{
			get
			{
				return ResourceManager.GetString("Group_IncomingMailServerSettings", resourceCulture);
			}
		}
		
		internal static string Group_OutgoingMailServerSettings
		{
			get
			{
				return ResourceManager.GetString("Group_OutgoingMailServerSettings", resourceCulture);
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
		
		internal static string Property_IncomingMailServerProtocol_Description
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerProtocol_Description", resourceCulture);
			}
		}
		
		internal static string Property_IncomingMailServerProtocol_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerProtocol_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_IncomingMailServerSslMode_Description
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerSslMode_Description", resourceCulture);
			}
		}
		
		internal static string Property_IncomingMailServerSslMode_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerSslMode_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_IncomingMailServerTimeout_Description
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerTimeout_Description", resourceCulture);
			}
		}
		
		internal static string Property_IncomingMailServerTimeout_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_IncomingMailServerTimeout_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_RecipientEmailAddress_Description
		{
			get
			{
				return ResourceManager.GetString("Property_RecipientEmailAddress_Description", resourceCulture);
			}
		}
		
		internal static string Property_RecipientEmailAddress_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_RecipientEmailAddress_DisplayName", resourceCulture);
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
		
		internal static string Property_SenderEmailAddress_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SenderEmailAddress_Description", resourceCulture);
			}
		}
		
		internal static string Property_SenderEmailAddress_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SenderEmailAddress_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SmtpHost_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpHost_Description", resourceCulture);
			}
		}
		
		internal static string Property_SmtpHost_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpHost_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SmtpNetworkCredentials_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpNetworkCredentials_Description", resourceCulture);
			}
		}
		
		internal static string Property_SmtpNetworkCredentials_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpNetworkCredentials_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SmtpPort_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpPort_Description", resourceCulture);
			}
		}
		
		internal static string Property_SmtpPort_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpPort_DisplayName", resourceCulture);
			}
		}
		
		internal static string Property_SmtpSslMode_Description
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpSslMode_Description", resourceCulture);
			}
		}
		
		internal static string Property_SmtpSslMode_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_SmtpSslMode_DisplayName", resourceCulture);
			}
		}
	}
}
