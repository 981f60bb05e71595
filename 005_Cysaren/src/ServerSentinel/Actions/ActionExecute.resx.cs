/*
 * Gives typed, read-only access to the localized strings and icons of the program-execution
 * action. Every property looks its key up through one shared ResourceManager, which is created on
 * first use. Each lookup uses the culture set through Culture. The action's Execute method reads
 * the exit-code error text from here. The metadata and resource-mapping classes read the group
 * headings, validation message, display names, descriptions and icons.
 */
namespace Cysaren.ServerSentinel.Actions
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	public  class ActionExecuteResources
	{
		/// <summary>
		/// Created lazily by the ResourceManager getter and then reused by every lookup.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// Stays null unless Culture is set; with null, ResourceManager resolves strings for the
		/// calling thread's current UI culture. The field is static, so setting it changes lookups
		/// for every caller.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal ActionExecuteResources()
		{
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if ((object.ReferenceEquals(resourceMan, null)))
				{
					// The base name must match the manifest name of the embedded resources in this
					// assembly. Otherwise the first lookup fails with a
					// MissingManifestResourceException rather than this constructor failing.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Actions.ActionExecuteResources", typeof(ActionExecuteResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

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
		/// ActionExecute.Execute formats this text with the process exit code when that code is not
		/// 0. For exit code 3, the formatted text comes first. Any error-stream output follows on a
		/// new line, and the combined text becomes the failed result's message.
		/// </summary>
		public static string ErrorMessage_ExitCodeNotEqualZero
		{
			get
			{
				return ResourceManager.GetString("ErrorMessage_ExitCodeNotEqualZero", resourceCulture);
			}
		}
		
		/// <summary>
		/// Heading of the metadata group that holds UncHost and Credential.
		/// </summary>
		public static string Group_HostSettings
		{
			get
			{
				return ResourceManager.GetString("Group_HostSettings", resourceCulture);
			}
		}
		
		/// <summary>
		/// Heading of the metadata group that holds Filename, Arguments and WorkingDirectory.
		/// </summary>
		public static string Group_ProcessScriptSettings {
			get {
				return ResourceManager.GetString("Group_ProcessScriptSettings", resourceCulture);
			}
		}

		public static string Property_Arguments_Description
		{
			get
			{
				return ResourceManager.GetString("Property_Arguments_Description", resourceCulture);
			}
		}

		public static string Property_Arguments_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_Arguments_DisplayName", resourceCulture);
			}
		}

		public static string Property_Credential_Description
		{
			get
			{
				return ResourceManager.GetString("Property_Credential_Description", resourceCulture);
			}
		}

		public static string Property_Credential_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_Credential_DisplayName", resourceCulture);
			}
		}

		public static string Property_Filename_Description
		{
			get
			{
				return ResourceManager.GetString("Property_Filename_Description", resourceCulture);
			}
		}

		public static string Property_Filename_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_Filename_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_LoadUserProfile_Description {
			get {
				return ResourceManager.GetString("Property_LoadUserProfile_Description", resourceCulture);
			}
		}
		
		public static string Property_LoadUserProfile_DisplayName {
			get {
				return ResourceManager.GetString("Property_LoadUserProfile_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_UncHost_Description
		{
			get
			{
				return ResourceManager.GetString("Property_UncHost_Description", resourceCulture);
			}
		}

		public static string Property_UncHost_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_UncHost_DisplayName", resourceCulture);
			}
		}

		/// <summary>
		/// WaitForExit has only this display-name entry, and the resource mapping sets no
		/// description for it.
		/// </summary>
		public static string Property_WaitForExit_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_WaitForExit_DisplayName", resourceCulture);
			}
		}

		public static string Property_WorkingDirectory_Description
		{
			get
			{
				return ResourceManager.GetString("Property_WorkingDirectory_Description", resourceCulture);
			}
		}

		public static string Property_WorkingDirectory_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Property_WorkingDirectory_DisplayName", resourceCulture);
			}
		}

		public static string Type_Description
		{
			get
			{
				return ResourceManager.GetString("Type_Description", resourceCulture);
			}
		}

		public static string Type_DisplayName
		{
			get
			{
				return ResourceManager.GetString("Type_DisplayName", resourceCulture);
			}
		}

		public static global::System.Drawing.Bitmap Type_Icon_16x
		{
			get
			{
				// GetObject returns null for a missing key, and the cast then yields a null
				// Bitmap. A resource of another type makes the cast throw InvalidCastException.
				object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static global::System.Drawing.Bitmap Type_Icon_32x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		public static global::System.Drawing.Bitmap Type_Icon_48x
		{
			get
			{
				object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
		
		/// <summary>
		/// Custom message for the UncHost not-empty check in ActionExecuteMetadata. The hostname
		/// check there supplies no message of its own.
		/// </summary>
		public static string Validation_Host_NotEmpty {
			get {
				return ResourceManager.GetString("Validation_Host_NotEmpty", resourceCulture);
			}
		}
	}
}
