// Plain stand-in for the DevExpress WPF core (DevExpress.Xpf.Core, not served): the windows, tab control,
// loading decorator and super tips the product's WPF files and xaml name, enough to compile them.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DevExpress.Xpf.Core
{
	/// <summary>
	/// A visual theme.
	/// </summary>
	public class Theme
	{
		public static readonly Theme Office2013 = new Theme("Office2013");

		public Theme(string name)
		{
			this.Name = name;
		}

		public string Name { get; }
	}

	/// <summary>
	/// Holds the theme of the whole application.
	/// </summary>
	public static class ApplicationThemeHelper
	{
		public static string ApplicationThemeName { get; set; }
	}

	/// <summary>
	/// Whether UI automation events are cleared.
	/// </summary>
	public static class ClearAutomationEventsHelper
	{
		public static bool IsEnabled { get; set; } = true;
	}

	/// <summary>
	/// A themed window.
	/// </summary>
	public class DXWindow : Window
	{
	}

	/// <summary>
	/// A themed tab control.
	/// </summary>
	public class DXTabControl : TabControl
	{
	}

	/// <summary>
	/// Shows a loading indicator over its child while it loads.
	/// </summary>
	public class LoadingDecorator : Decorator
	{
	}

	/// <summary>
	/// A tooltip with a header and items.
	/// </summary>
	[ContentProperty("Items")]
	public class SuperTip : FrameworkContentElement
	{
		public ObservableCollection<SuperTipItemBase> Items { get; } = new ObservableCollection<SuperTipItemBase>();
	}

	/// <summary>
	/// Base of a super tip item.
	/// </summary>
	public class SuperTipItemBase : FrameworkContentElement
	{
	}

	/// <summary>
	/// An item of a super tip.
	/// </summary>
	public class SuperTipItem : SuperTipItemBase
	{
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register("Content", typeof(object), typeof(SuperTipItem), new FrameworkPropertyMetadata(null));

		public object Content
		{
			get { return this.GetValue(ContentProperty); }
			set { this.SetValue(ContentProperty, value); }
		}
	}

	/// <summary>
	/// The header item of a super tip.
	/// </summary>
	public class SuperTipHeaderItem : SuperTipItem
	{
	}
}

namespace DevExpress.Xpf.Core
{
	using System.Windows.Input;

	/// <summary>
	/// Mouse event arguments that do not depend on the element that raised them.
	/// </summary>
	public class IndependentMouseEventArgs : System.EventArgs
	{
		public MouseEventArgs MouseEventArgs { get; set; }

		public Point Position { get; set; }
	}
}

namespace DevExpress.Xpf.Core.Serialization
{
	/// <summary>
	/// Serializes the layout of DevExpress controls.
	/// </summary>
	public static class DXSerializer
	{
		public static readonly DependencyProperty LayoutVersionProperty =
			DependencyProperty.RegisterAttached("LayoutVersion", typeof(string), typeof(DXSerializer), new FrameworkPropertyMetadata(null));

		public static void SetLayoutVersion(DependencyObject element, string value) => element.SetValue(LayoutVersionProperty, value);
	}
}
