// Plain stand-in for the DevExpress WPF docking (DevExpress.Xpf.Docking, not served): the dock layout
// manager, layout groups and panels the product's WPF files and xaml name, enough to compile them.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
	/// <summary>
	/// Base of a docking layout item.
	/// </summary>
	public class BaseLayoutItem : ContentControl
	{
		public object Caption { get; set; }

		public bool ShowCaption { get; set; } = true;

		public bool IsActive { get; set; }

		public bool Closed { get; set; }
	}

	/// <summary>
	/// A group of layout items.
	/// </summary>
	[ContentProperty("Items")]
	public class LayoutGroup : BaseLayoutItem
	{
		public ObservableCollection<BaseLayoutItem> Items { get; } = new ObservableCollection<BaseLayoutItem>();

		public Orientation Orientation { get; set; }
	}

	/// <summary>
	/// A dockable panel.
	/// </summary>
	public class LayoutPanel : BaseLayoutItem
	{
	}

	/// <summary>
	/// The dock hints shown while a panel is dragged.
	/// </summary>
	public enum DockHint
	{
		AutoHideBottom,
		AutoHideLeft,
		AutoHideRight,
		AutoHideTop,
		Center,
		CenterBottom,
		CenterLeft,
		CenterRight,
		CenterTop,
		SideBottom,
		SideLeft,
		SideRight,
		SideTop,
		TabBottom,
		TabHeader,
		TabLeft,
		TabRight,
		TabTop
	}

	/// <summary>
	/// The dock layout manager.
	/// </summary>
	[ContentProperty("LayoutRoot")]
	public class DockLayoutManager : Control
	{
		public LayoutGroup LayoutRoot { get; set; }

		public event ShowingMenuEventHandler ShowingMenu;

		public event ShowingDockHintsEventHandler ShowingDockHints;

		public void SaveLayoutToStream(System.IO.Stream stream)
		{
		}

		public void RestoreLayoutFromStream(System.IO.Stream stream)
		{
		}

		public void SaveLayoutToXml(string path)
		{
		}

		public void RestoreLayoutFromXml(string path)
		{
		}
	}
}

namespace DevExpress.Xpf.Docking.Base
{
	/// <summary>
	/// Arguments of a dock layout manager's ShowingMenu event.
	/// </summary>
	public class ShowingMenuEventArgs : RoutedEventArgs
	{
		public bool Show { get; set; } = true;

		public object Menu { get; set; }
	}

	/// <summary>
	/// Handles a ShowingMenu event.
	/// </summary>
	public delegate void ShowingMenuEventHandler(object sender, ShowingMenuEventArgs e);

	/// <summary>
	/// Arguments of a dock layout manager's ShowingDockHints event.
	/// </summary>
	public class ShowingDockHintsEventArgs : RoutedEventArgs
	{
		public BaseLayoutItem DraggingTarget { get; set; }

		public void HideAll()
		{
		}

		public void Hide(DockHint hint)
		{
		}

		public void Disable(DockHint hint)
		{
		}
	}

	/// <summary>
	/// Handles a ShowingDockHints event.
	/// </summary>
	public delegate void ShowingDockHintsEventHandler(object sender, ShowingDockHintsEventArgs e);
}
