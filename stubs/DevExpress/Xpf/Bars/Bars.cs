// Plain stand-in for the DevExpress WPF bars (DevExpress.Xpf.Bars, not served): the bar items, links, popup
// menus, toolbars and bar manager the product's WPF files and xaml name, enough to compile them.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Bars
{
	#region Items

	/// <summary>
	/// An element of a bar, popup menu or ribbon group: an item or a link.
	/// </summary>
	public interface IBarItem
	{
	}

	/// <summary>
	/// The items or links of a bar container.
	/// </summary>
	public class CommonBarItemCollection : ObservableCollection<IBarItem>
	{
	}

	/// <summary>
	/// The context menu customizations of a grid view.
	/// </summary>
	public class BarManagerActionCollection : ObservableCollection<IBarItem>
	{
	}

	/// <summary>
	/// Base of a bar item.
	/// </summary>
	public class BarItem : FrameworkContentElement, IBarItem
	{
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register("Content", typeof(object), typeof(BarItem), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty GlyphProperty =
			DependencyProperty.Register("Glyph", typeof(ImageSource), typeof(BarItem), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty LargeGlyphProperty =
			DependencyProperty.Register("LargeGlyph", typeof(ImageSource), typeof(BarItem), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(ICommand), typeof(BarItem), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty IsVisibleProperty =
			DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new FrameworkPropertyMetadata(true));

		public object Content
		{
			get { return this.GetValue(ContentProperty); }
			set { this.SetValue(ContentProperty, value); }
		}

		public ImageSource Glyph
		{
			get { return (ImageSource)this.GetValue(GlyphProperty); }
			set { this.SetValue(GlyphProperty, value); }
		}

		public ImageSource LargeGlyph
		{
			get { return (ImageSource)this.GetValue(LargeGlyphProperty); }
			set { this.SetValue(LargeGlyphProperty, value); }
		}

		public ICommand Command
		{
			get { return (ICommand)this.GetValue(CommandProperty); }
			set { this.SetValue(CommandProperty, value); }
		}

		public bool IsVisible
		{
			get { return (bool)this.GetValue(IsVisibleProperty); }
			set { this.SetValue(IsVisibleProperty, value); }
		}

		public object CommandParameter { get; set; }

		public object Hint { get; set; }

		public SuperTip SuperTip { get; set; }

		public KeyGesture KeyGesture { get; set; }

		public BarItemDisplayMode BarItemDisplayMode { get; set; }

		public RibbonItemStyles RibbonStyle { get; set; }

		public GlyphSize GlyphSize { get; set; }

		public event ItemClickEventHandler ItemClick;

		public void PerformClick()
		{
			this.ItemClick?.Invoke(this, new ItemClickEventArgs(this, null));
			if (this.Command != null && this.Command.CanExecute(this.CommandParameter))
			{
				this.Command.Execute(this.CommandParameter);
			}
		}
	}

	/// <summary>
	/// How a bar item shows its caption and glyph.
	/// </summary>
	public enum BarItemDisplayMode
	{
		Default,
		Content	}

	/// <summary>
	/// How an item is shown in a ribbon.
	/// </summary>
	[Flags]
	public enum RibbonItemStyles
	{
		Default = 0,
		Large = 1,
		All = 7
	}

	/// <summary>
	/// The size of a bar item's glyph.
	/// </summary>
	public enum GlyphSize
	{
		Default,
		Small,
		Large
	}

	/// <summary>
	/// Arguments of an ItemClick event.
	/// </summary>
	public class ItemClickEventArgs : RoutedEventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link)
		{
			this.Item = item;
			this.Link = link;
		}

		public BarItem Item { get; }

		public BarItemLink Link { get; }
	}

	/// <summary>
	/// Handles an ItemClick event.
	/// </summary>
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	/// <summary>
	/// A button bar item.
	/// </summary>
	public class BarButtonItem : BarItem
	{
	}

	/// <summary>
	/// A check bar item.
	/// </summary>
	public class BarCheckItem : BarButtonItem
	{
		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.Register("IsChecked", typeof(bool?), typeof(BarCheckItem), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public bool? IsChecked
		{
			get { return (bool?)this.GetValue(IsCheckedProperty); }
			set { this.SetValue(IsCheckedProperty, value); }
		}

		public int GroupIndex { get; set; }

		public bool IsThreeState { get; set; }

		public event ItemClickEventHandler CheckedChanged;
	}

	/// <summary>
	/// A static text bar item.
	/// </summary>
	public class BarStaticItem : BarItem
	{
	}

	/// <summary>
	/// A separator between bar items.
	/// </summary>
	public class BarItemSeparator : BarItem
	{
	}

	/// <summary>
	/// A bar item that hosts an editor.
	/// </summary>
	public class BarEditItem : BarItem
	{
		public static readonly DependencyProperty EditValueProperty =
			DependencyProperty.Register("EditValue", typeof(object), typeof(BarEditItem), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public object EditValue
		{
			get { return this.GetValue(EditValueProperty); }
			set { this.SetValue(EditValueProperty, value); }
		}

		public BaseEditSettings EditSettings { get; set; }

		public HorizontalAlignment EditHorizontalAlignment { get; set; }

		public event RoutedEventHandler EditValueChanged;
	}

	/// <summary>
	/// A bar item that opens a sub menu.
	/// </summary>
	[ContentProperty("ItemLinks")]
	public class BarSubItem : BarButtonItem
	{
		public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

		public CommonBarItemCollection ItemLinks { get; } = new CommonBarItemCollection();

		public event RoutedEventHandler GetItemData;

		public event RoutedEventHandler Popup;
	}

	/// <summary>
	/// A button bar item with a drop-down.
	/// </summary>
	public class BarSplitButtonItem : BarButtonItem
	{
		public object PopupControl { get; set; }
	}

	#endregion

	#region Links

	/// <summary>
	/// Base of a link to a bar item.
	/// </summary>
	public class BarItemLinkBase : FrameworkContentElement, IBarItem
	{
	}

	/// <summary>
	/// A link to a bar item, by name.
	/// </summary>
	public class BarItemLink : BarItemLinkBase
	{
		public string BarItemName { get; set; }

		public BarItem Item { get; set; }
	}

	/// <summary>
	/// A link to a <see cref="BarButtonItem"/>.
	/// </summary>
	public class BarButtonItemLink : BarItemLink
	{
	}

	/// <summary>
	/// A link to a <see cref="BarCheckItem"/>.
	/// </summary>
	public class BarCheckItemLink : BarButtonItemLink
	{
	}

	/// <summary>
	/// A link to a <see cref="BarSubItem"/>.
	/// </summary>
	public class BarSubItemLink : BarItemLink
	{
	}

	/// <summary>
	/// A link to a <see cref="BarEditItem"/>.
	/// </summary>
	public class BarEditItemLink : BarItemLink
	{
	}

	#endregion

	#region Menus and bars

	/// <summary>
	/// A popup menu of bar items.
	/// </summary>
	[ContentProperty("Items")]
	public class PopupMenu : Popup
	{
		public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

		public CommonBarItemCollection ItemLinks { get; } = new CommonBarItemCollection();

		public event System.ComponentModel.CancelEventHandler Opening;

		public void ShowPopup(UIElement control)
		{
			this.PlacementTarget = control;
			this.IsOpen = true;
		}

		public void ClosePopup()
		{
			this.IsOpen = false;
		}
	}

	/// <summary>
	/// A toolbar of bar items.
	/// </summary>
	[ContentProperty("Items")]
	public class ToolBarControl : Control
	{
		public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();
	}

	/// <summary>
	/// The bar manager: holds the DXContextMenu attached property.
	/// </summary>
	public class BarManager : Control
	{
		public static readonly DependencyProperty DXContextMenuProperty =
			DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager), new FrameworkPropertyMetadata(null));

		public static void SetDXContextMenu(DependencyObject element, PopupMenu value) => element.SetValue(DXContextMenuProperty, value);
	}

	#endregion
}
