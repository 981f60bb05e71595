using System.Resources;
using System.ComponentModel;
using System.Globalization;
using System.CodeDom.Compiler;

namespace Cysaren.ServerSentinel.GUI.CredentialsView;

[GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
public class CredentialEditorResources {
	private static ResourceManager _resourceMan;

	private static CultureInfo _resourceCulture;

	internal CredentialEditorResources() {
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public static ResourceManager ResourceManager {
		get {
			if(ReferenceEquals(_resourceMan, null)) {
				ResourceManager temp = new ResourceManager("Jam.ServerSentinel.GUI.CredentialsView.CredentialEditorResources", typeof(CredentialEditorResources).Assembly);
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

	public static string Button_Cancel_Content {
		get {
			return ResourceManager.GetString("Button_Cancel_Content", _resourceCulture);
		}
	}

	public static string Button_Cancel_ToolTip {
		get {
			return ResourceManager.GetString("Button_Cancel_ToolTip", _resourceCulture);
		}
	}

	public static string Button_Save_Content {
		get {
			return ResourceManager.GetString("Button_Save_Content", _resourceCulture);
		}
	}

	public static string Button_Save_ToolTip {
		get {
			return ResourceManager.GetString("Button_Save_ToolTip", _resourceCulture);
		}
	}

	public static string Window_Title {
		get {
			return ResourceManager.GetString("Window_Title", _resourceCulture);
		}
	}
}
