/*
 * A WPF text box whose menus insert template-engine variable markers at the caret. BuildItems
 * turns the engine's browsable properties, plus any user text templates, into a tree of ListItem
 * descriptions: named groups, per-type submenus for sensor classes, and loose top-level entries.
 * That one tree is converted twice into separate MenuItem trees, one for the ordinary context menu
 * under an add-variable submenu and one for VariableContextMenu. Both are built in the constructor
 * and rebuilt whenever TemplateEngine is set to a non-null value. ShowVariableButton hides or
 * shows the submenu and its separator.
 */
#region References

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jam.ComponentModel;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.GUI.Properties;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.UI.Commands;
using Jam.Utils;
using Jam.TemplateEngine;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
	/// <summary>
	/// Represents a <see cref="TextBox"/> with support for template engine interpolation variables.
	/// </summary>
	public class TemplateEngineTextBox : TextBox
	{
		#region Static Fields

		/// <summary>
		/// The <see cref="DependencyProperty"/> for the <see cref="ShowVariableButton"/> property.
		/// </summary>
		public static readonly DependencyProperty ShowVariableButtonProperty =
			DependencyProperty.Register("ShowVariableButton", typeof(bool), typeof(TemplateEngineTextBox), new PropertyMetadata(true, ShowVariableButton_PropertyChanged));

		/// <summary>
		/// The <see cref="DependencyProperty"/> for the <see cref="TemplateEngine"/> property.
		/// </summary>
		public static readonly DependencyProperty TemplateEngineProperty =
			DependencyProperty.Register("TemplateEngine", typeof (TemplateEngineProcessor), typeof (TemplateEngineTextBox),
				new PropertyMetadata(TemplateEngineProcessor.Default, TemplateEngineProperty_PropertyChanged));

		/// <summary>
		/// The <see cref="DependencyProperty"/> for the <see cref="VariableContextMenu"/> property.
		/// </summary>
		public static readonly DependencyProperty VariableContextMenuProperty =
			DependencyProperty.Register("VariableContextMenu", typeof (ContextMenu), typeof (TemplateEngineTextBox), new PropertyMetadata(null));

		#endregion

		#region Fields

		/// <summary>
		/// The add-variable submenu and its separator in the ordinary context menu; BuildMenu
		/// replaces both on every call, and both property-changed callbacks set their visibility,
		/// so they must be assigned before either callback runs.
		/// </summary>
		private MenuItem _variableButton;
		private Separator _variableSeparator;

		#endregion

		#region Instance Properties

		/// <summary>
		/// Gets or sets <see cref="PropertyInfo"/>'s display name provider.
		/// </summary>
		public Func<PropertyInfo, string> DisplayNameProvider { get; set; }

		/// <summary>
		/// Gets or sets a boolean value indicating if the variable helper button should be shown.
		/// </summary>
		public bool ShowVariableButton
		{
			get { return (bool)GetValue(ShowVariableButtonProperty); } 
			set { SetValue(ShowVariableButtonProperty, value); }
		}

		/// <summary>
		/// Gets or sets the <see cref="TemplateEngineProcessor"/> used by the <see cref="TemplateEngineTextBox"/>.
		/// </summary>
		public TemplateEngineProcessor TemplateEngine
		{
			get { return (TemplateEngineProcessor) GetValue(TemplateEngineProperty); }
			set { SetValue(TemplateEngineProperty, value); }
		}

		/// <summary>
		/// Gets or sets <see cref="PropertyInfo"/>'s tooltip text provider.
		/// </summary>
		public Func<PropertyInfo, string> ToolTipTextProvider { get; set; }

		/// <summary>
		/// Gets or sets value indicating context menu used by the <see cref="TemplateEngineTextBox"/>.
		/// </summary>
		public ContextMenu VariableContextMenu
		{
			get { return (ContextMenu) GetValue(VariableContextMenuProperty); }
			set { SetValue(VariableContextMenuProperty, value); }
		}

		#endregion

		#region Instance Constructors

		/// <summary>
		/// Static constructor.
		/// </summary>
		static TemplateEngineTextBox()
		{
			// Makes WPF look up a style keyed by this type instead of the TextBox style.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(TemplateEngineTextBox), new FrameworkPropertyMetadata(typeof(TemplateEngineTextBox)));
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TemplateEngineTextBox" /> class.
		/// </summary>
		public TemplateEngineTextBox()
		{
			// Расшарить меню между контекстом и кнопкой переменных - нельзя, т.к. у одного элемента может быть только один родитель.
			var items = BuildItems().ToList();

			ContextMenu = BuildMenu(items);
			VariableContextMenu = BuildVariableMenu(items);
		}

		#endregion

		#region Instance Methods
		
		private ContextMenu BuildMenu(IEnumerable<ListItem> itemsSource)
		{
			// Each call builds fresh MenuItem objects from the shared ListItem tree, because a
			// menu element can be attached to only one parent menu.
			_variableButton = new MenuItem
			{
				Header = TemplateEngineTextBoxResources.MenuItem_AddVariable_DisplayName,

				Icon = new Image
				{
					Source = TemplateEngineTextBoxResources.VariableIcon_16x.ToBitmapImage()
				}
			};

			CreateMenuItems(itemsSource)
				.ForEach(
					p =>
					{
						_variableButton.Items.Add(p);
					});

			_variableSeparator = new Separator();

			// Command-only items take their header text from the routed command, so no Header is
			// set; the separator and variable submenu come last.
			return new ContextMenu
			{
				Items =
				{
					new MenuItem()
					{
						Command = ApplicationCommands.Cut
					},
					new MenuItem()
					{
						Command = ApplicationCommands.Copy
					},
					new MenuItem()
					{
						Command = ApplicationCommands.Paste
					},
					_variableSeparator,
					_variableButton
				}
			};
		}

		private static ContextMenu BuildVariableMenu(IEnumerable<ListItem> itemsSource)
		{
			var menu = new ContextMenu();

			CreateMenuItems(itemsSource)
				.ForEach(
					p =>
					{
						menu.Items.Add(p);
					});

			return menu;
		}

		/// <summary>
		/// Recurses depth-first, building each child list before its parent MenuItem; commands are
		/// shared between copies, and an Image icon is rebuilt around the same Source because one
		/// Image can only be shown in one place, while any other icon object is reused as is.
		/// </summary>
		private static IEnumerable<MenuItem> CreateMenuItems(IEnumerable<ListItem> itemsSource)
		{
			var retval = new List<MenuItem>();

			foreach (var item in itemsSource)
			{
				var children = CreateMenuItems(item.Items);

				var controlItem = new MenuItem
				{
					Header  = item.Header,
					ToolTip = item.ToolTip,
					Command = item.Command,
					Icon    = item.Icon is Image ? new Image { Source = ((Image) item.Icon).Source } : item.Icon,
				};

				children.ForEach(p => controlItem.Items.Add(p));

				retval.Add(controlItem);
			}

			return retval;
		}

		/// <summary>
		/// Builds the user-templates group; with a begin marker "[" and end marker "]", a template
		/// whose VariableName is Greeting would insert "[Greeting]".
		/// </summary>
		private ListItem CreateSystemItem()
		{
			var retval = new ListItem
			{
				Header = Properties.Resources.TemplateVariableContext_CreateToolStripMenuItems_User_templates,
			};

			foreach (var p in UserTextTemplateList.Instance)
			{
				var variableName = "{0}{1}{2}".FormatString(TemplateEngine.VariableMarkerBegin, p.VariableName, TemplateEngine.VariableMarkerEnd);

				var template = variableName;

				var menuItem = new ListItem
				{
					Header  = p.DisplayName,
					ToolTip = p.Description,
					Command = new DelegateCommand(() => InsertText(template))
				};

				retval.Items.Add(menuItem);
			}

			return retval;
		}

		/// <summary>
		/// Enumerates the template engine variables.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<ListItem> BuildItems()
		{
			// groups holds the top-level entries, keyed by group name, by item header or by
			// reflected Type; properties holds the per-type submenus keyed by Type so each type
			// gets exactly one.
			var groups = new Dictionary<object, ListItem>();
			var properties = new Dictionary<object, ListItem>();

			// The user-templates group is added only when at least one template exists, and it is
			// keyed by its header text.
			if (UserTextTemplateList.Instance.Count > 0)
			{
				var systemItem = CreateSystemItem();
				groups.Add(systemItem.Header, systemItem);
			}

			// Only when the engine reports more than four known types are sensor and sensor-data
			// properties nested under per-type submenus.
			var displayDateTimeUtil = TemplateEngine.EnumeratorOfKnownTypes.Count() > 4;
			

			using (var enumerator = TemplateEngine.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					var propertyInfo = enumerator.Current;
					TemplateEngineToolStripIconAttribute iconAttribute = null;

					iconAttribute = propertyInfo.GetCustomAttribute<TemplateEngineToolStripIconAttribute>();

					// A property is listed unless an icon attribute marks it invisible or a source
					// attribute marks it non-browsable; a missing attribute counts as visible.
					if (iconAttribute == null || iconAttribute.Visible)
					{
						var templateEngineSourceAttribute = propertyInfo.GetCustomAttribute<TemplateEngineSourceAttribute>();

						if ((templateEngineSourceAttribute == null) || templateEngineSourceAttribute.Browsable)
						{
							var displayText = CreateToolStripMenuItemText(propertyInfo);
							var description = propertyInfo.GetDescription();

							// An empty description becomes null so the entry gets no tooltip
							// instead of an empty one.
							if (string.IsNullOrEmpty(description))
							{
								description = null;
							}

							var listItem = new ListItem
							{
								ToolTip = description,
								Header  = propertyInfo.GetDisplayName(),
								Command = new DelegateCommand(() => InsertText(displayText))
							};

							var group = GetGroup(groups, propertyInfo);

							if (group != null)
							{
								// Grouped properties reflected from Sensor or SensorData
								// subclasses go into their type's submenu, and that path adds them
								// without a duplicate-header check.
								if (propertyInfo.ReflectedType != null &&
										(propertyInfo.ReflectedType.IsSubclassOf(typeof (Sensor)) || propertyInfo.ReflectedType.IsSubclassOf(typeof(SensorData))) && displayDateTimeUtil)
								{
									var parent = GetParent(groups, properties, propertyInfo);
									parent.Items.Add(listItem);
								}
								else
								{
									// Other grouped properties are added only if no sibling
									// already has the same header, so the first property with a
									// given display name wins.
									if (group.Items.Any(p => p.Header.Equals(listItem.Header)) == false) // защита от дублирования
									{
										group.Items.Add(listItem);
									}
								}
							}
							else
							{
								// Ungrouped properties become top-level entries keyed by header; a
								// later property with the same header is dropped.
								if (groups.ContainsKey(listItem.Header) == false)
								{
									// Глобальное меню
									groups.Add(listItem.Header, listItem);
								}
							}
						}
					}
				}
			}

			// Items is get-only, so sorting means copying the ordered children, clearing and
			// re-adding; OrderBy on the string headers uses the current culture's comparison.
			foreach (var item in properties.Values)
			{
				var children = item.Items.OrderBy(p => p.Header).ToList();

				item.Items.Clear();
				children.ForEach(item.Items.Add);
			}

			// Only the children of each top-level entry are sorted; the top-level entries keep the
			// order in which the dictionary yields them.
			foreach (var item in groups.Values)
			{
				var children = item.Items.OrderBy(p => p.Header).ToList();

				item.Items.Clear();
				children.ForEach(item.Items.Add);
			}

			return groups.Values;
		}

		/// <summary>
		/// The caller-supplied ToolTipTextProvider wins when set; otherwise a non-empty
		/// LocalizedDescription is used, and null means no tooltip.
		/// </summary>
		private string CreateToolStripMenuItemToolTip(PropertyInfo property)
		{
			if (ToolTipTextProvider != null)
			{
				return ToolTipTextProvider(property);
			}

			var attrib = property.GetCustomAttribute<LocalizedDescriptionAttribute>();

			if (String.IsNullOrEmpty(attrib != null ? attrib.Description : null) == false)
			{
				return attrib.Description;
			}

			return null;
		}

		/// <summary>
		/// Returns null when the property has no source attribute or an empty group name; otherwise
		/// it finds or creates the group keyed by that name. The icon is taken from the first
		/// attribute that supplies one.
		/// </summary>
		private static ListItem GetGroup(IDictionary<object, ListItem> items, PropertyInfo property)
		{
			var templateEngineSourceAttribute = property.GetCustomAttribute<TemplateEngineSourceAttribute>();
			
			if (String.IsNullOrEmpty(templateEngineSourceAttribute != null ? templateEngineSourceAttribute.GroupName : null))
			{
				return null;
			}

			var retval = items.GetOrDefault(templateEngineSourceAttribute.GroupName);

			if (retval == null)
			{
				retval = new ListItem
				{
					Header = templateEngineSourceAttribute.GroupName,
				};

				items.Add(templateEngineSourceAttribute.GroupName, retval);
			}

			if (retval.Icon == null && templateEngineSourceAttribute.GroupIcon != null)
			{
				retval.Icon = new Image
				{
					Source = templateEngineSourceAttribute.GroupIcon.ToBitmapSource()
				};
			}

			return retval;
		}

		/// <summary>
		/// Finds or creates the submenu for the property's reflected type. A new submenu is nested
		/// in the property's group when it has one, otherwise added at top level keyed by the Type.
		/// </summary>
		private static ListItem GetParent(IDictionary<object, ListItem> items, IDictionary<object, ListItem> properties, PropertyInfo property)
		{
			var retval = GetGroup(items, property);

			var type = property.ReflectedType;
			ListItem propertyItem = properties.GetOrDefault(type);

			if (propertyItem == null)
			{
				propertyItem = new ListItem
				{
					Header = type.GetDisplayName()
				};

				// Only Sensor subclasses get an icon; if the type has no small icon, the Image is
				// created with a null Source.
				if (property.ReflectedType != null && property.ReflectedType.IsSubclassOf(typeof(Sensor)))
				{
					var icon = type.GetIcon(IconSize.Small16);
					
					propertyItem.Icon = new Image
					{
						Source = icon != null ? icon.ToBitmapImage() : null
					};
				}

				properties.Add(type, propertyItem);

				if (retval != null)
				{
					retval.Items.Add(propertyItem);
				}
				else
				{
					items.Add(type, propertyItem);
				}
			}

			return propertyItem;
		}

		/// <summary>
		/// An explicit VariableName wins; otherwise the declaring type name and property name are
		/// joined with a dot. An inherited property Load declared in a base class Cpu therefore
		/// yields begin marker + "Cpu.Load" + end marker, even when it was reflected from a
		/// subclass.
		/// </summary>
		private string CreateToolStripMenuItemText(PropertyInfo property)
		{
			var attribute = property.GetCustomAttribute<TemplateEngineSourceAttribute>();

			if (string.IsNullOrEmpty(attribute != null ? attribute.VariableName : null) == false)
			{
				return string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}", TemplateEngine.VariableMarkerBegin, attribute.VariableName, TemplateEngine.VariableMarkerEnd);
			}

			return string.Format(CultureInfo.InvariantCulture, "{0}{1}.{2}{3}", TemplateEngine.VariableMarkerBegin, property.DeclaringType?.Name, property.Name, TemplateEngine.VariableMarkerEnd);
		}

		/// <summary>
		/// Inserts text at the current caret position.
		/// </summary>
		/// <param name="text">The text to insert.</param>
		private void InsertText(string text)
		{
			// The target index is computed first because assigning Text moves the caret; with the
			// caret at 5 and an 8-character marker, the caret ends at 13. Text is inserted at the
			// caret, and any selection is left in place.
			var newCaretIndex = CaretIndex + text.Length;

			Text = Text.Insert(CaretIndex, text);

			CaretIndex = newCaretIndex;

			// Returns keyboard focus to the box after a menu click so typing can continue.
			Focus();
		}

		/// <summary>
		/// Runs only when the value actually changes, so the initial Visible state of the freshly
		/// built items must match the default of true.
		/// </summary>
		private static void ShowVariableButton_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var textbox = (TemplateEngineTextBox) d;

			var show = (bool) e.NewValue;
			
			textbox._variableSeparator.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
			textbox._variableButton.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// Setting the engine after construction, for example from XAML, rebuilds both menus from
		/// the new engine.
		/// </summary>
		private static void TemplateEngineProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var textbox = (TemplateEngineTextBox) d;
			var value = e.NewValue;

			// A null engine leaves the current menus in place.
			if (value == null)
				return;

			// BuildItems reads TemplateEngine, which already holds the new value when this
			// callback runs.
			var items = textbox.BuildItems().ToList();
			
			textbox.VariableContextMenu = BuildVariableMenu(items);
			// BuildMenu replaces _variableButton and _variableSeparator, so their visibility is
			// reapplied from ShowVariableButton.
			textbox.ContextMenu = textbox.BuildMenu(items);
			textbox._variableSeparator.Visibility = textbox.ShowVariableButton ? Visibility.Visible : Visibility.Collapsed;
			textbox._variableButton.Visibility = textbox.ShowVariableButton ? Visibility.Visible : Visibility.Collapsed;
		}

		#endregion

		#region Nested type: ListItem

		/// <summary>
		/// Describes a menu entry before it is turned into a <see cref="MenuItem"/>.
		/// </summary>
		private class ListItem
		{
			/// <summary>
			/// A plain, mutable description of one menu entry; BuildItems fills and regroups these
			/// trees freely before CreateMenuItems copies them into real menu items.
			/// </summary>
			private readonly ICollection<ListItem> _items = new List<ListItem>();

			/// <summary>
			/// Gets or sets the header text.
			/// </summary>
			public string Header { get; set; }

			/// <summary>
			/// Gets or sets the tooltip text.
			/// </summary>
			public string ToolTip { get; set; }

			/// <summary>
			/// Gets or sets the icon.
			/// </summary>
			public object Icon { get; set; }

			/// <summary>
			/// Gets the child items.
			/// </summary>
			public ICollection<ListItem> Items
			{
				get { return _items; }
			}

			/// <summary>
			/// Gets or sets the command executed by the entry.
			/// </summary>
			public ICommand Command { get; set; }
		}

		#endregion
	}
}
