/*
 * Adds a menu of template variables to a TextBox; choosing one inserts its placeholder text at the
 * caret. The menu appears in the box's context menu and behind a small image button drawn in the
 * adorner layer. On attach the behavior uses the shared default template engine and registers
 * PingSensor. Initialized and Loaded build the context menu once, then Loaded creates or re-adds
 * the adorner and builds a fresh drop-down menu that the image opens. GenerateVariables turns the
 * engine's properties into menu items, grouped by group name and deduplicated by header, and the
 * nested adorner keeps the image at the right edge, clear of visible scroll bars.
 */
namespace Cysaren.ServerSentinel.Behaviors
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Documents;
	using System.Windows.Input;
	using System.Windows.Interactivity;
	using System.Windows.Media;
	using System.Windows.Media.Imaging;
	using Jam.ComponentModel;
	using Cysaren.ExtensionMethods;
	using Jam.TemplateEngine;
	using Cysaren.UI.Commands;
	using ServerSentinel.Sensors;

	public class TextBoxVariableSourceBehavior : Behavior<TextBox>
	{
		/// <summary>
		/// Stays null until the first Loaded and is then reused; both Loaded and the visibility
		/// handler depend on that.
		/// </summary>
		private TextBoxVariableSourceAdorner _adorner;
		private ContextMenu menu;
		/// <summary>
		/// True when the box does not accept Return, which selects the 16-unit arrow icon, vertical
		/// centering and extra right padding; otherwise a 24-unit image sits at the bottom right.
		/// </summary>
		private bool _adornerAtTopRightCorner;
		/// <summary>
		/// Set by InitializeContextMenu on its first call, so later calls return at once.
		/// </summary>
		private bool _contextMenuInitialized;

		/// <summary>
		/// When null, the tooltip comes from the property's LocalizedDescriptionAttribute instead.
		/// </summary>
		public Func<PropertyInfo, string> ToolTipTextProvider { get; set; }

		/// <summary>
		/// When null, the header comes from the GetDisplayName extension instead.
		/// </summary>
		public Func<PropertyInfo, string> DisplayNameProvider { get; set; }
		
		public TemplateEngineProcessor TemplateEngine { get; set; }

		#region Life cycle

		protected override void OnAttached()
		{
			base.OnAttached();
			// Any engine assigned before attaching is replaced, and AddType runs against the
			// shared default instance on every attach.
			this.TemplateEngine = TemplateEngineProcessor.Default;
			this.TemplateEngine.AddType(typeof(PingSensor), TemplateEnumerationOptions.IgnoreTypeName);
			this.AssociatedObject.Loaded += this.AssociatedObject_Loaded;
			this.AssociatedObject.Initialized += this.AssociatedObject_Initialized;
			this.AssociatedObject.IsVisibleChanged += this.AssociatedObject_IsVisibleChanged;
			// AcceptsReturn is read only here, so later changes to it do not move or resize the
			// image.
			_adornerAtTopRightCorner = !this.AssociatedObject.AcceptsReturn;
		}

		protected override void OnDetaching()
		{
			this.AssociatedObject.Initialized -= this.AssociatedObject_Initialized;
			this.AssociatedObject.Loaded -= this.AssociatedObject_Loaded;
			this.AssociatedObject.IsVisibleChanged -= this.AssociatedObject_IsVisibleChanged;
		}

		private void AssociatedObject_Initialized(object sender, EventArgs e)
		{
			this.InitializeContextMenu();
		}

		private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
		{
			// Context menu setup runs on both Initialized and Loaded, but only the first run
			// appends the separator and variables item.
			this.InitializeContextMenu();

			// Captured before InitializeDropDownButton creates the adorner, because afterwards
			// this call could not be told apart from later loads.
			var adornerIsNew = _adorner == null;
			this.InitializeDropDownButton();
			if (_adornerAtTopRightCorner && adornerIsNew)
			{
				// In corner mode the right padding grows by the icon width plus the same 3-unit
				// gap used in ArrangeOverride, so typed text stops short of the icon. With a
				// 16-wide icon and zero padding, Right becomes 19. This is added only when the
				// icon is first created.
				this.AssociatedObject.Padding = new Thickness(
					this.AssociatedObject.Padding.Left,
					this.AssociatedObject.Padding.Top,
					this.AssociatedObject.Padding.Right + _adorner.Child.Width + 3.0,
					this.AssociatedObject.Padding.Bottom);
			}
			
		}

		private void AssociatedObject_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var textBox = (TextBox)sender;
			if (_adorner != null)
			{
				// The adorner only exists after the first Loaded, so earlier visibility changes
				// are ignored.
				_adorner.Visibility = textBox.IsVisible ? Visibility.Visible : Visibility.Hidden;
			}
		}
		
		private void InitializeContextMenu()
		{
			if (_contextMenuInitialized)
			{
				return;
			}

			_contextMenuInitialized = true;
			// The submenu is filled once, so templates or sources added later show only in the
			// drop-down menu, which is rebuilt on each load.
			var menuItem = new MenuItem {Header = Properties.Resources.MenuItem_variables};
			this.GenerateVariables().ForEach(x => menuItem.Items.Add(x));

			// With no existing menu, a new one is created that keeps Cut, Copy and Paste beside
			// the variables.
			if (this.AssociatedObject.ContextMenu == null)
			{
				this.AssociatedObject.ContextMenu = new ContextMenu
				{
					Items =
					{
						new MenuItem
						{
							Command = ApplicationCommands.Cut
						},
						new MenuItem
						{
							Command = ApplicationCommands.Copy
						},
						new MenuItem
						{
							Command = ApplicationCommands.Paste
						},
						new Separator(),
						menuItem
					}
				};
				
				return;
			}

			// An existing menu keeps its own items, and the separator and variables are appended
			// at its end.
			this.AssociatedObject.ContextMenu.Items.Add(new Separator());
			this.AssociatedObject.ContextMenu.Items.Add(menuItem);
		}

		private void Insert(string item)
		{
			// The target caret is computed before Text is replaced, because assigning Text can
			// move the caret. With the caret at 5 and a 3-character item, the caret ends at 8. The
			// item is inserted, and any selection is not replaced.
			var currentCaretIndex = this.AssociatedObject.CaretIndex + item.Length;
			this.AssociatedObject.Text = this.AssociatedObject.Text.Insert(this.AssociatedObject.CaretIndex, item);
			this.AssociatedObject.CaretIndex = currentCaretIndex;
			// Returns focus to the box after a menu click.
			this.AssociatedObject.Focus();
		}

		private ContextMenu CreateDropDownMenu(TextBoxVariableSourceAdorner content)
		{
			var dropDownMenu = new ContextMenu
			{
				PlacementTarget = content.Child,
				Placement = PlacementMode.Bottom
			};

			// GenerateVariables builds new MenuItem instances each time, so this menu never shares
			// elements with the context menu.
			this.GenerateVariables().ForEach(x => dropDownMenu.Items.Add(x));
			return dropDownMenu;
		}

		private Image CreateAdornerContent()
		{
			var button = new Image();
			button.MouseLeftButtonUp += this.Button_MouseLeftButtonUp;
			// Corner mode gets the small arrow; other boxes get the larger image. Both sizes feed
			// the padding and ArrangeOverride arithmetic.
			var heightsAreEqual = _adornerAtTopRightCorner;
			if (!heightsAreEqual)
			{
				button.Source = new BitmapImage(new Uri(@"Resources/logo_orange.png", UriKind.RelativeOrAbsolute));
				button.Height = 24.0;
				button.Width  = 24.0;
			}
			else
			{
				button.Source = new BitmapImage(new Uri(@"Resources/arrow_down.png", UriKind.RelativeOrAbsolute));
				button.Height = 16.0;
				button.Width  = 16.0;
			}

			return button;
		}

		private TextBoxVariableSourceAdorner CreateAdorner()
		{
			// Child is set through its setter, which registers the image as the adorner's visual
			// child.
			var result = new TextBoxVariableSourceAdorner(this.AssociatedObject, _adornerAtTopRightCorner) { Child = this.CreateAdornerContent() };

			result.MouseEnter += (sender, e) => result.Opacity = 1.0;
			result.MouseLeave += (sender, e) => result.Opacity = 0.7;

			// The image rests at 0.7 opacity and becomes fully opaque while hovered.
			result.Opacity = 0.7;
			// Only the starting value is copied here; IsVisibleChanged keeps it in step
			// afterwards.
			result.Visibility = this.AssociatedObject.Visibility;

			AdornerLayer
				.GetAdornerLayer(this.AssociatedObject)
				.Add(result);

			return result;
		}

		private MenuItem CreateVariableMenu()
		{
			// A single submenu collects every user template, and each command captures its own
			// variableText.
			var result = new MenuItem { Header = Properties.Resources.TemplateVariableContext_CreateToolStripMenuItems_User_templates };
			foreach (var userTemplate in UserTextTemplateList.Instance)
			{
				var variableText = Properties.Resources.Placeholder_Variable.FormatString(new object[]
				{
					this.TemplateEngine.VariableMarkerBegin,
					userTemplate.VariableName,
					this.TemplateEngine.VariableMarkerEnd
				});

				var menuSubItem = new MenuItem
				{
					Header = userTemplate.DisplayName,
					ToolTip = userTemplate.Description,
					Command = new DelegateCommand(() => this.Insert(variableText), null)
				};

				result.Items.Add(menuSubItem);
			}

			return result;
		}

		/// <summary>
		/// Entries are keyed by header text, or by GroupName for grouped properties. Duplicate
		/// headers keep the first item. If a group name matches an ungrouped header, the grouped
		/// items nest under that existing item. For example, properties A and B in group "Net" and
		/// an ungrouped C yield a "Net" entry holding A and B, plus C.
		/// </summary>
		public IEnumerable<MenuItem> GenerateVariables()
		{
			var dictionary = new Dictionary<object, MenuItem>();
			if (UserTextTemplateList.Instance.Count > 0)
			{
				var item = this.CreateVariableMenu();
				dictionary.Add(item.Header, item);
			}

			foreach (var propertyInfo in this.TemplateEngine)
			{
				var templateEngineSource = propertyInfo.GetCustomAttribute<TemplateEngineSourceAttribute>();
				var toolStripIconAttribute = propertyInfo.GetCustomAttribute<TemplateEngineToolStripIconAttribute>();
				var groupItem = default(MenuItem);

				// A property is skipped when its icon attribute marks it invisible or its source
				// attribute marks it not browsable.
				if (toolStripIconAttribute != null && !toolStripIconAttribute.Visible)
				{
					continue;
				}

				if (templateEngineSource != null && !templateEngineSource.Browsable)
				{
					continue;
				}

				var formattedText = this.GetFormattedText(propertyInfo);
				var menuItem = new MenuItem
				{
					ToolTip = this.GetTemplateEngineSourceToolTipText(propertyInfo),
					Header = this.GetTemplateEngineSourceDisplayName(propertyInfo),
					Icon = TemplateEngineToolStripIconAttribute.GetIconResourceName(propertyInfo),
					Command = new DelegateCommand(() => this.Insert(formattedText), null)
				};

				groupItem = GetGroupMenuItem(dictionary, propertyInfo);

				if (groupItem != null)
				{
					// Within a group, a second property with the same header is dropped.
					if (!groupItem.Items.Cast<MenuItem>().Any(x => x.Header.Equals(menuItem.Header)))
					{
						groupItem.Items.Add(menuItem);
					}
				}
				else if (!dictionary.ContainsKey(menuItem.Header))
				{
					dictionary.Add(menuItem.Header, menuItem);
				}
			}

			return dictionary.Values;
		}

		private string GetTemplateEngineSourceToolTipText(PropertyInfo propertyInfo)
		{
			if (this.ToolTipTextProvider != null)
			{
				return this.ToolTipTextProvider(propertyInfo);
			}

			var attribute = propertyInfo.GetCustomAttribute<LocalizedDescriptionAttribute>();
			// An empty description returns null, so the item shows no tooltip.
			return !string.IsNullOrEmpty(attribute?.Description) ? attribute.Description : null;
		}

		private string GetTemplateEngineSourceDisplayName(PropertyInfo propertyInfo)
		{
			return this.DisplayNameProvider != null ? this.DisplayNameProvider(propertyInfo) : propertyInfo.GetDisplayName();
		}

		private static MenuItem GetGroupMenuItem(IDictionary<object, MenuItem> dictionary, PropertyInfo propertyInfo)
		{
			var templateEngineSource = propertyInfo.GetCustomAttribute<TemplateEngineSourceAttribute>();
			if (string.IsNullOrEmpty(templateEngineSource?.GroupName))
			{
				return null;
			}

			// A group missing from the dictionary is created and registered under its name, so
			// later properties with the same GroupName reuse it.
			var key = dictionary.GetOrDefault(templateEngineSource.GroupName, null);
			if (key == null)
			{
				key = new MenuItem { Header = templateEngineSource.GroupName };
				dictionary.Add(templateEngineSource.GroupName, key);
			}

			// The group takes the first non-null GroupIcon seen among its properties.
			if (key.Icon == null && templateEngineSource.GroupIcon != null)
			{
				key.Icon = templateEngineSource.GroupIcon;
			}

			return key;
		}

		private string GetFormattedText(PropertyInfo pi)
		{
			var propertyTemplateEngineSource = pi.GetCustomAttribute<TemplateEngineSourceAttribute>();
			// Without a VariableName, the placeholder is built from the declaring type's name and
			// the property's name. With one, it uses the variable name between the engine's
			// markers.
			if (string.IsNullOrEmpty(propertyTemplateEngineSource?.VariableName))
			{
				return string.Format(
					CultureInfo.InvariantCulture,
					Properties.Resources.Placeholder_ClassProperty,
					this.TemplateEngine.VariableMarkerBegin,
					pi.DeclaringType?.Name,
					pi.Name,
					this.TemplateEngine.VariableMarkerEnd);
			}

			return string.Format(CultureInfo.InvariantCulture, Properties.Resources.Placeholder_Variable, new object[]
			{
				this.TemplateEngine.VariableMarkerBegin,
				propertyTemplateEngineSource.VariableName,
				this.TemplateEngine.VariableMarkerEnd
			});
		}
		
		private void Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// Opens the menu built on the most recent load.
			this.menu.IsOpen = true;
		}

		private void InitializeDropDownButton()
		{
			if (_adorner == null)
			{
				_adorner = this.CreateAdorner();
			}
			else if (VisualTreeHelper.GetParent(_adorner) == null)
			{
				AdornerLayer.GetAdornerLayer(this.AssociatedObject)?.Add(_adorner);
			}

			// A new menu is built on every load, so it reflects the current templates and engine
			// sources.
			this.menu = this.CreateDropDownMenu(_adorner);
		}

		#endregion Life cycle

		private class TextBoxVariableSourceAdorner : Adorner
		{
			private Image _ident;
			/// <summary>
			/// Holds the horizontal scroll bar height when that bar is visible, otherwise 0.
			/// </summary>
			private double _radius;
			/// <summary>
			/// Holds the vertical scroll bar width when that bar is visible, otherwise 0.
			/// </summary>
			private double _scale;
			private readonly bool _cornerPositioning;

			public TextBoxVariableSourceAdorner(UIElement container, bool cornerPositioning) : base(container)
			{
				this._cornerPositioning = cornerPositioning;
				// ScrollChanged bubbles up from the ScrollViewer inside the text box, so a handler
				// on the container receives it.
				container.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(this.TextBoxVariableSourceAdorner_ScrollChanged));
			}

			/// <summary>
			/// The image is the only visual child.
			/// </summary>
			protected override int VisualChildrenCount => 1;

			protected override Visual GetVisualChild(int pIndex)
			{
				if (pIndex != 0)
				{
					throw new ArgumentOutOfRangeException(nameof (pIndex), Properties.Resources.Exception_index_ArgumentIsOutOfRange);
				}

				return this._ident;
			}

			public Image Child
			{
				get { return this._ident; }
				set
				{
					if (this._ident != null)
					{
						this.RemoveVisualChild(this._ident);
					}

					this._ident = value;

					if (this._ident != null)
					{
						this.AddVisualChild(this._ident);
					}
				}
			}

			protected override Size MeasureOverride(Size pConstraint)
			{
				this._ident.Measure(pConstraint);
				return this._ident.DesiredSize;
			}

			protected override Size ArrangeOverride(Size pFinalSize)
			{
				double x, y;
				var cornerPositioning = this._cornerPositioning;
				if (cornerPositioning)
				{
					// Example: a 200×24 box with a 16×16 image and no vertical bar gives x = 200 −
					// 16 − 0 − 3 = 181 and y = 12 − 8 = 4.
					x = this.AdornedElement.RenderSize.Width - pFinalSize.Width - this._scale - 3.0;
					y = this.AdornedElement.RenderSize.Height / 2.0 - pFinalSize.Height / 2.0;
				}
				else
				{
					// Example: a 300×100 box with a 24×24 image and no scroll bars gives x = 300 −
					// 24 − 10 = 266 and y = 100 − 24 − 10 = 66.
					x = this.AdornedElement.RenderSize.Width - pFinalSize.Width - this._scale - 10.0;
					y = this.AdornedElement.RenderSize.Height - pFinalSize.Height - this._radius - 10.0;
				}

				this._ident.Arrange(new Rect(x, y, pFinalSize.Width, pFinalSize.Height));
				return new Size(this._ident.ActualWidth, this._ident.ActualHeight);
			}

			private void TextBoxVariableSourceAdorner_ScrollChanged(object sender, ScrollChangedEventArgs e)
			{
				var scrollViewer = (ScrollViewer)e.OriginalSource;
				var vertical = scrollViewer.ComputedVerticalScrollBarVisibility != Visibility.Visible ? 0.0 : SystemParameters.VerticalScrollBarWidth;
				var horizontal = scrollViewer.ComputedHorizontalScrollBarVisibility != Visibility.Visible ? 0.0 : SystemParameters.HorizontalScrollBarHeight;
				// ScrollChanged fires on every scroll, so arrange is invalidated only when a bar's
				// visibility changes the offsets.
				if (vertical == this._scale && horizontal == this._radius)
				{
					return;
				}

				this._radius = horizontal;
				this._scale = vertical;
				this.InvalidateArrange();
			}
		}
	}
}
