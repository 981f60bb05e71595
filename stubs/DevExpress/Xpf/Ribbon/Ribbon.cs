// Plain stand-in for the DevExpress WPF ribbon (DevExpress.Xpf.Ribbon, not served): the ribbon control,
// pages, groups and backstage view the product's WPF files and xaml name, enough to compile them.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Ribbon
{
	/// <summary>
	/// The look of a ribbon.
	/// </summary>
	public enum RibbonStyle
	{
		Office2010	}

	/// <summary>
	/// When the quick access toolbar is shown.
	/// </summary>
	public enum RibbonQuickAccessToolbarShowMode
	{
		Default,
		Hide
	}

	/// <summary>
	/// The ribbon control.
	/// </summary>
	[ContentProperty("Categories")]
	public class RibbonControl : Control
	{
		public static readonly DependencyProperty AllowAddingToToolbarProperty =
			DependencyProperty.RegisterAttached("AllowAddingToToolbar", typeof(bool), typeof(RibbonControl), new FrameworkPropertyMetadata(true));

		public static readonly DependencyProperty SelectedPageProperty =
			DependencyProperty.Register("SelectedPage", typeof(RibbonPage), typeof(RibbonControl), new FrameworkPropertyMetadata(null));

		public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

		public ObservableCollection<RibbonPageCategoryBase> Categories { get; } = new ObservableCollection<RibbonPageCategoryBase>();

		public object ApplicationMenu { get; set; }

		public bool ShowApplicationButton { get; set; } = true;

		public RibbonQuickAccessToolbarShowMode ToolbarShowMode { get; set; }

		public RibbonStyle RibbonStyle { get; set; }

		public RibbonPage SelectedPage
		{
			get { return (RibbonPage)this.GetValue(SelectedPageProperty); }
			set { this.SetValue(SelectedPageProperty, value); }
		}

		public void Merge(RibbonControl ribbon)
		{
		}

		public void UnMerge(RibbonControl ribbon)
		{
		}
	}

	/// <summary>
	/// Base of a category of ribbon pages.
	/// </summary>
	[ContentProperty("Pages")]
	public class RibbonPageCategoryBase : FrameworkContentElement
	{
		public ObservableCollection<RibbonPage> Pages { get; } = new ObservableCollection<RibbonPage>();

		public object Caption { get; set; }

		public bool IsVisible { get; set; } = true;
	}

	/// <summary>
	/// The default category of ribbon pages.
	/// </summary>
	public class RibbonDefaultPageCategory : RibbonPageCategoryBase
	{
	}

	/// <summary>
	/// A ribbon page.
	/// </summary>
	[ContentProperty("Groups")]
	public class RibbonPage : FrameworkContentElement
	{
		public ObservableCollection<RibbonPageGroup> Groups { get; } = new ObservableCollection<RibbonPageGroup>();

		public object Caption { get; set; }

		public bool IsVisible { get; set; } = true;

		public bool IsSelected { get; set; }
	}

	/// <summary>
	/// A group of items on a ribbon page.
	/// </summary>
	[ContentProperty("Items")]
	public class RibbonPageGroup : FrameworkContentElement
	{
		public CommonBarItemCollection Items { get; } = new CommonBarItemCollection();

		public CommonBarItemCollection ItemLinks { get; } = new CommonBarItemCollection();

		public string Caption { get; set; }

		public bool IsVisible { get; set; } = true;
	}

	/// <summary>
	/// The backstage view of a ribbon's application menu.
	/// </summary>
	[ContentProperty("Items")]
	public class BackstageViewControl : Control
	{
		public ObservableCollection<BackstageItemBase> Items { get; } = new ObservableCollection<BackstageItemBase>();

		public BackstageTabItem SelectedTab { get; set; }

		public int SelectedTabIndex { get; set; }

		public bool IsOpen { get; set; }

		public void Close()
		{
			this.IsOpen = false;
		}
	}

	/// <summary>
	/// Base of a backstage view item.
	/// </summary>
	public class BackstageItemBase : ContentControl
	{
	}

	/// <summary>
	/// A tab of a backstage view.
	/// </summary>
	public class BackstageTabItem : BackstageItemBase
	{
		public bool IsSelected { get; set; }
	}

	/// <summary>
	/// A button of a backstage view.
	/// </summary>
	public class BackstageButtonItem : BackstageItemBase
	{
		public static readonly DependencyProperty CommandProperty =
			DependencyProperty.Register("Command", typeof(System.Windows.Input.ICommand), typeof(BackstageButtonItem));

		public System.Windows.Input.ICommand Command
		{
			get { return (System.Windows.Input.ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		public object CommandParameter { get; set; }

		public event RoutedEventHandler Click;
	}
}

namespace DevExpress.Xpf.Ribbon.Internal
{
	/// <summary>
	/// Placeholder of the ribbon internal namespace the product imports.
	/// </summary>
	public static class RibbonInternalNamespace
	{
	}
}
