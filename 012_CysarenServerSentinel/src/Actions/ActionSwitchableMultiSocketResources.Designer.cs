namespace Cysaren.ServerSentinel.Actions {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	public class ActionSwitchableMultiSocketResources {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal ActionSwitchableMultiSocketResources() {
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Cysaren.ServerSentinel.Actions.ActionSwitchableMultiSocketResources", typeof(ActionSwitchableMultiSocketResources).Assembly);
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
		
		public static string Group_SocketSettings {
			get {
				return ResourceManager.GetString("Group_SocketSettings", resourceCulture);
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
		
		public static string Property_InterruptDelay_Description {
			get {
				return ResourceManager.GetString("Property_InterruptDelay_Description", resourceCulture);
			}
		}
		
		public static string Property_InterruptDelay_DisplayName {
			get {
				return ResourceManager.GetString("Property_InterruptDelay_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket1_Description {
			get {
				return ResourceManager.GetString("Property_PowerSocket1_Description", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket1_DisplayName {
			get {
				return ResourceManager.GetString("Property_PowerSocket1_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket2_Description {
			get {
				return ResourceManager.GetString("Property_PowerSocket2_Description", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket2_DisplayName {
			get {
				return ResourceManager.GetString("Property_PowerSocket2_DisplayName", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket3_Description {
			get {
				return ResourceManager.GetString("Property_PowerSocket3_Description", resourceCulture);
			}
		}
		
		public static string Property_PowerSocket3_DisplayName {
			get {
				return ResourceManager.GetString("Property_PowerSocket3_DisplayName", resourceCulture);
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
	}
}
