using System.Resources;
using System.ComponentModel;
using System.Globalization;
using System.CodeDom.Compiler;

namespace Cysaren.ServerSentinel.GUI.CredentialsView;

[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
public class CredentialsViewResources {
	private static ResourceManager _resourceMan;

	private static CultureInfo _resourceCulture;

	internal CredentialsViewResources() {
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static ResourceManager ResourceManager {
		get {
			if(ReferenceEquals(_resourceMan, null)) {
				ResourceManager temp = new ResourceManager("Jam.ServerSentinel.GUI.CredentialsView.CredentialsViewResources", typeof(CredentialsViewResources).Assembly);
				_resourceMan = temp;
			}
			return _resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static CultureInfo Culture {
		get {
			return _resourceCulture;
		}
		set {
			_resourceCulture = value;
		}
	}

	public static string Button_Create_Content {
		get {
			return ResourceManager.GetString("Button_Create_Content", _resourceCulture);
		}
	}

	public static string Button_Create_Hint {
		get {
			return ResourceManager.GetString("Button_Create_Hint", _resourceCulture);
		}
	}

	public static string Button_Delete_Content {
		get {
			return ResourceManager.GetString("Button_Delete_Content", _resourceCulture);
		}
	}

	public static string Button_Delete_Hint {
		get {
			return ResourceManager.GetString("Button_Delete_Hint", _resourceCulture);
		}
	}

	public static string Button_Edit_Content {
		get {
			return ResourceManager.GetString("Button_Edit_Content", _resourceCulture);
		}
	}

	public static string Button_Edit_Hint {
		get {
			return ResourceManager.GetString("Button_Edit_Hint", _resourceCulture);
		}
	}

	public static string ColumnHeader_LastChanged {
		get {
			return ResourceManager.GetString("ColumnHeader_LastChanged", _resourceCulture);
		}
	}

	public static string ColumnHeader_Name {
		get {
			return ResourceManager.GetString("ColumnHeader_Name", _resourceCulture);
		}
	}

	public static string ColumnHeader_Username {
		get {
			return ResourceManager.GetString("ColumnHeader_Username", _resourceCulture);
		}
	}

	public static string Confirmation_Delete_Caption {
		get {
			return ResourceManager.GetString("Confirmation_Delete_Caption", _resourceCulture);
		}
	}

	public static string Confirmation_Delete_Message {
		get {
			return ResourceManager.GetString("Confirmation_Delete_Message", _resourceCulture);
		}
	}

	public static string DetailDescriptor_HeaderContent {
		get {
			return ResourceManager.GetString("DetailDescriptor_HeaderContent", _resourceCulture);
		}
	}

	public static string Header_Text {
		get {
			return ResourceManager.GetString("Header_Text", _resourceCulture);
		}
	}

	public static string Notification_InUse_Caption {
		get {
			return ResourceManager.GetString("Notification_InUse_Caption", _resourceCulture);
		}
	}

	public static string Notification_InUse_Message {
		get {
			return ResourceManager.GetString("Notification_InUse_Message", _resourceCulture);
		}
	}
}
