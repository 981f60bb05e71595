namespace Cysaren.ServerSentinel.Actions {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	public class ActionSignalLightResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal ActionSignalLightResources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Actions.ActionSignalLightResources", typeof(ActionSignalLightResources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		public static string Aborted_GlobalSignalLightNotificationOn {
			get {
				return ResourceManager.GetString("Aborted_GlobalSignalLightNotificationOn", resourceCulture);
			}
		}
		
		public static string Group_SignallightSettings {
			get {
				return ResourceManager.GetString("Group_SignallightSettings", resourceCulture);
			}
		}
		
		public static string Property_Device_Description {
			get {
				return ResourceManager.GetString("Property_Device_Description", resourceCulture);
			}
		}
		
		public static string Property_Device_DisplayName {
			get {
				return ResourceManager.GetString("Property_Device_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_SetStatus_Description {
			get {
				return ResourceManager.GetString("Property_SetStatus_Description", resourceCulture);
			}
		}
		
		public static string Property_SetStatus_DisplayName {
			get {
				return ResourceManager.GetString("Property_SetStatus_DisplayName", resourceCulture);
			}
		}
		
		public static string String_ExecuteDescription {
			get {
				return ResourceManager.GetString("String_ExecuteDescription", resourceCulture);
			}
		}
		
		public static string String_ExecuteDescription2 {
			get {
				return ResourceManager.GetString("String_ExecuteDescription2", resourceCulture);
			}
		}
		
		public static string Type_Description {
			get {
				return ResourceManager.GetString("Type_Description", resourceCulture);
			}
		}
		
		public static string Type_DisplayName {
			get {
				return ResourceManager.GetString("Type_DisplayName", resourceCulture);
			}
		}
		
		public static System.Drawing.Bitmap Type_Icon_16x {
			get {
				object obj = ResourceManager.GetObject("Type_Icon_16x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		public static System.Drawing.Bitmap Type_Icon_32x {
			get {
				object obj = ResourceManager.GetObject("Type_Icon_32x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		public static System.Drawing.Bitmap Type_Icon_48x {
			get {
				object obj = ResourceManager.GetObject("Type_Icon_48x", resourceCulture);
				return ((System.Drawing.Bitmap)(obj));
			}
		}
		
		public static string Validation_Device_NotNull {
			get {
				return ResourceManager.GetString("Validation_Device_NotNull", resourceCulture);
			}
		}
	}
}
