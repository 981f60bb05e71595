// Plain stand-in for the DevExpress WPF editor helper namespaces (DevExpress.Xpf.Editors.Settings, .Popups,
// .Native, .Internal, .Helpers; not served): the names the product's WPF files use, enough to compile them.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Editors.Settings
{
	/// <summary>
	/// Base of the settings that make an editor inside a grid cell or bar item.
	/// </summary>
	public class BaseEditSettings : FrameworkContentElement
	{
		public void ApplyToEdit(IBaseEdit edit, bool assignEditorSettings, DevExpress.Xpf.Editors.Helpers.IDefaultEditorViewInfo defaultViewInfo)
		{
			this.AssignToEditCore(edit);
		}

		protected virtual void AssignToEditCore(IBaseEdit edit)
		{
		}

		protected void SetValueFromSettings(DependencyProperty property, System.Action setter)
		{
			setter();
		}
	}

	/// <summary>
	/// Lets xaml write {dxe:DateEditSettings}.
	/// </summary>
	public class DateEditSettingsExtension : MarkupExtension
	{
		public override object ProvideValue(System.IServiceProvider serviceProvider)
		{
			return new DateEditSettings();
		}
	}

	/// <summary>
	/// Settings of a text editor.
	/// </summary>
	public class TextEditSettings : BaseEditSettings
	{
	}

	/// <summary>
	/// Settings of a date editor.
	/// </summary>
	public class DateEditSettings : TextEditSettings
	{
	}

	/// <summary>
	/// Settings of a check box editor.
	/// </summary>
	public class CheckEditSettings : BaseEditSettings
	{
		public object Content { get; set; }

		public DataTemplate ContentTemplate { get; set; }

		public bool IsThreeState { get; set; }
	}
}

namespace DevExpress.Xpf.Editors
{
	/// <summary>
	/// An item an editor adds to its list itself, such as a token.
	/// </summary>
	public class CustomItem
	{
		public object EditValue { get; set; }

		public object DisplayText { get; set; }
	}
}

namespace DevExpress.Xpf.Editors.Popups
{
	/// <summary>
	/// The list shown in a look-up editor's drop-down.
	/// </summary>
	public class PopupListBox : ListBox
	{
	}
}

namespace DevExpress.Xpf.Editors.Native
{
	/// <summary>
	/// The content shown in a look-up editor's drop-down.
	/// </summary>
	public class VisualClientOwner
	{
		public FrameworkElement InnerEditor { get; set; }
	}

	/// <summary>
	/// Helpers of look-up editors.
	/// </summary>
	public static class LookUpEditHelper
	{
		public static VisualClientOwner GetVisualClient(LookUpEditBase editor)
		{
			return new VisualClientOwner();
		}
	}
}

namespace DevExpress.Xpf.Editors.Internal
{
	/// <summary>
	/// A token inside a <see cref="TokenEditor"/>.
	/// </summary>
	public class TokenEditorPresenter : ContentControl
	{
		public CustomItem Item { get; set; }
	}

	/// <summary>
	/// The editor of a combo box in token mode.
	/// </summary>
	public class TokenEditor : Panel
	{
		public TokenEditorPresenter FocusedToken { get; set; }

		public void CommitActiveEditor()
		{
		}
	}
}

namespace DevExpress.Xpf.Editors.Helpers
{
	using System;
	using DevExpress.Xpf.Editors.Settings;

	/// <summary>
	/// The default look of an editor that has no view info of its own.
	/// </summary>
	public interface IDefaultEditorViewInfo
	{
	}

	/// <summary>
	/// The empty default editor view info.
	/// </summary>
	public sealed class EmptyDefaultEditorViewInfo : IDefaultEditorViewInfo
	{
		public static readonly EmptyDefaultEditorViewInfo Instance = new EmptyDefaultEditorViewInfo();
	}

	/// <summary>
	/// Registers editors and their settings classes.
	/// </summary>
	public class EditorSettingsProvider
	{
		public static EditorSettingsProvider Default { get; } = new EditorSettingsProvider();

		public void RegisterUserEditor2(Type editorType, Type editSettingsType, Func<bool, IBaseEdit> createEditor, Func<BaseEditSettings> createEditorSettings)
		{
		}
	}
}
