// Plain stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors, not served): the editor controls,
// event args and members the product's WPF files name, enough to compile them.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors
{
	/// <summary>
	/// How an editor is shown: standalone or inside a grid cell.
	/// </summary>
	public enum EditMode
	{
		Standalone,
		InplaceActive
	}

	/// <summary>
	/// The editor interface a settings object talks to.
	/// </summary>
	public interface IBaseEdit
	{
		object EditValue { get; set; }
	}

	/// <summary>
	/// Arguments of an EditValueChanging event.
	/// </summary>
	public class EditValueChangingEventArgs : RoutedEventArgs
	{
		public EditValueChangingEventArgs(object oldValue, object newValue)
		{
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public object OldValue { get; }

		public object NewValue { get; }
	}

	/// <summary>
	/// Handles an EditValueChanging event.
	/// </summary>
	public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

	/// <summary>
	/// Arguments of an EditValueChanged event.
	/// </summary>
	public class EditValueChangedEventArgs : RoutedEventArgs
	{
		public EditValueChangedEventArgs(object oldValue, object newValue)
		{
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}

		public object OldValue { get; }

		public object NewValue { get; }
	}

	/// <summary>
	/// Handles an EditValueChanged event.
	/// </summary>
	public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

	/// <summary>
	/// Arguments of a PopupClosing event.
	/// </summary>
	public class ClosePopupEventArgs : RoutedEventArgs
	{
		public object EditValue { get; set; }

		public bool Cancel { get; set; }
	}

	/// <summary>
	/// Handles a PopupClosing event.
	/// </summary>
	public delegate void ClosingPopupEventHandler(object sender, ClosePopupEventArgs e);

	/// <summary>
	/// Base of every editor.
	/// </summary>
	public class BaseEdit : Control, IBaseEdit
	{
		public static readonly DependencyProperty EditValueProperty =
			DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty IsReadOnlyProperty =
			DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(BaseEdit), new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty EditModeProperty =
			DependencyProperty.Register("EditMode", typeof(EditMode), typeof(BaseEdit), new FrameworkPropertyMetadata(EditMode.Standalone));

		public static readonly DependencyProperty CanReceiveMouseInteraction =
			DependencyProperty.RegisterAttached("CanReceiveMouseInteraction", typeof(bool), typeof(BaseEdit), new FrameworkPropertyMetadata(true));

		public object EditValue
		{
			get { return this.GetValue(EditValueProperty); }
			set { this.SetValue(EditValueProperty, value); }
		}

		public bool IsReadOnly
		{
			get { return (bool)this.GetValue(IsReadOnlyProperty); }
			set { this.SetValue(IsReadOnlyProperty, value); }
		}

		public EditMode EditMode
		{
			get { return (EditMode)this.GetValue(EditModeProperty); }
			set { this.SetValue(EditModeProperty, value); }
		}

		public BaseEditSettings Settings { get; set; }

		public FrameworkElement EditCore { get; protected set; }

		public bool IsEditorActive { get; protected set; }

		public System.Windows.Data.IValueConverter DisplayTextConverter
		{
			get { return this.displayTextConverter; }
			set
			{
				this.displayTextConverter = value;
				this.OnDisplayTextConverterChanged(value);
			}
		}

		private System.Windows.Data.IValueConverter displayTextConverter;

		protected virtual BaseEditSettings CreateEditorSettings()
		{
			return new BaseEditSettings();
		}

		protected virtual void OnDisplayTextConverterChanged(System.Windows.Data.IValueConverter converter)
		{
		}

		protected void ForceChangeDisplayText()
		{
		}

		public event EditValueChangingEventHandler EditValueChanging;

		public event EditValueChangedEventHandler EditValueChanged;
	}

	/// <summary>
	/// Base of the text editors.
	/// </summary>
	public class TextEditBase : BaseEdit
	{
		public static readonly DependencyProperty TextProperty =
			DependencyProperty.Register("Text", typeof(string), typeof(TextEditBase), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public string Text
		{
			get { return (string)this.GetValue(TextProperty); }
			set { this.SetValue(TextProperty, value); }
		}

		public bool SelectAllOnGotFocus { get; set; }

		public TextTrimming TextTrimming { get; set; }

		public string HighlightedText { get; set; }

		public HighlightedTextCriteria HighlightedTextCriteria { get; set; }
	}

	/// <summary>
	/// A text editor.
	/// </summary>
	public class TextEdit : TextEditBase
	{
	}

	/// <summary>
	/// A button shown inside a <see cref="ButtonEdit"/>.
	/// </summary>
	public class ButtonInfo : FrameworkContentElement
	{
		public object Content { get; set; }

		public DataTemplate Template { get; set; }

		public bool IsLeft { get; set; }

		public ButtonKind ButtonKind { get; set; }

		public System.Windows.Input.ICommand Command { get; set; }

		public event RoutedEventHandler Click;
	}

	/// <summary>
	/// The look of a <see cref="ButtonInfo"/>.
	/// </summary>
	public enum ButtonKind
	{
		Simple,
		Repeat	}

	/// <summary>
	/// A text editor with buttons.
	/// </summary>
	public class ButtonEdit : TextEdit
	{
		public ButtonInfoCollection Buttons { get; } = new ButtonInfoCollection();

		public bool ShowEditorButtons { get; set; } = true;
	}

	/// <summary>
	/// The buttons of a <see cref="ButtonEdit"/>.
	/// </summary>
	public class ButtonInfoCollection : System.Collections.ObjectModel.ObservableCollection<ButtonInfo>
	{
	}

	/// <summary>
	/// An editor with a drop-down.
	/// </summary>
	public class PopupBaseEdit : ButtonEdit
	{
		public static readonly RoutedEvent PopupOpenedEvent =
			EventManager.RegisterRoutedEvent("PopupOpened", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(PopupBaseEdit));

		public bool IsPopupOpen { get; set; }

		public event RoutedEventHandler PopupOpened
		{
			add { this.AddHandler(PopupOpenedEvent, value); }
			remove { this.RemoveHandler(PopupOpenedEvent, value); }
		}

		public event ClosingPopupEventHandler PopupClosing;

		public void ShowPopup()
		{
			this.IsPopupOpen = true;
		}

		public void ClosePopup()
		{
			this.IsPopupOpen = false;
		}

		public void CancelPopup()
		{
			this.IsPopupOpen = false;
		}
	}

	/// <summary>
	/// Base of the editors that look up values in a list.
	/// </summary>
	public class LookUpEditBase : PopupBaseEdit
	{
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEditBase), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty DisplayMemberProperty =
			DependencyProperty.Register("DisplayMember", typeof(string), typeof(LookUpEditBase), new FrameworkPropertyMetadata(string.Empty));

		public static readonly DependencyProperty ValueMemberProperty =
			DependencyProperty.Register("ValueMember", typeof(string), typeof(LookUpEditBase), new FrameworkPropertyMetadata(string.Empty));

		public object ItemsSource
		{
			get { return this.GetValue(ItemsSourceProperty); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

		public string DisplayMember
		{
			get { return (string)this.GetValue(DisplayMemberProperty); }
			set { this.SetValue(DisplayMemberProperty, value); }
		}

		public string ValueMember
		{
			get { return (string)this.GetValue(ValueMemberProperty); }
			set { this.SetValue(ValueMemberProperty, value); }
		}

		public object SelectedItem { get; set; }

		public int SelectedIndex { get; set; } = -1;

		public IList Items { get; } = new ArrayList();
	}

	/// <summary>
	/// A look-up editor (the product names its dependency properties through this class).
	/// </summary>
	public class LookUpEdit : LookUpEditBase
	{
	}

	/// <summary>
	/// A combo box editor.
	/// </summary>
	public class ComboBoxEdit : LookUpEditBase
	{
	}

	/// <summary>
	/// An item container of a combo box editor's list.
	/// </summary>
	public class ComboBoxEditItem : ListBoxItem
	{
	}

	/// <summary>
	/// A date editor.
	/// </summary>
	public class DateEdit : PopupBaseEdit
	{
		public DateTime DateTime { get; set; }

		public DateTime MinValue { get; set; }

		public DateTime MaxValue { get; set; }
	}

	/// <summary>
	/// A check box editor.
	/// </summary>
	public class CheckEdit : BaseEdit
	{
		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckEdit), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public bool? IsChecked
		{
			get { return (bool?)this.GetValue(IsCheckedProperty); }
			set { this.SetValue(IsCheckedProperty, value); }
		}

		public object Content { get; set; }
	}

	/// <summary>
	/// A list box editor.
	/// </summary>
	public class ListBoxEdit : BaseEdit
	{
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(object), typeof(ListBoxEdit), new FrameworkPropertyMetadata(null));

		public object ItemsSource
		{
			get { return this.GetValue(ItemsSourceProperty); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

		public IList Items { get; } = new ArrayList();

		public IList SelectedItems { get; } = new ArrayList();

		public object SelectedItem { get; set; }

		public string DisplayMember { get; set; }

		public string ValueMember { get; set; }

		public CriteriaOperator FilterCriteria { get; set; }
	}

	/// <summary>
	/// A search box that filters a grid.
	/// </summary>
	public class SearchControl : Control
	{
		public static readonly DependencyProperty FilterCriteriaProperty =
			DependencyProperty.Register("FilterCriteria", typeof(CriteriaOperator), typeof(SearchControl), new FrameworkPropertyMetadata(null));

		public CriteriaOperator FilterCriteria
		{
			get { return (CriteriaOperator)this.GetValue(FilterCriteriaProperty); }
			set { this.SetValue(FilterCriteriaProperty, value); }
		}
	}

	/// <summary>
	/// What part of a text is highlighted: the criteria of a search.
	/// </summary>
	public enum HighlightedTextCriteria
	{
		StartsWith,
		Contains
	}
}
