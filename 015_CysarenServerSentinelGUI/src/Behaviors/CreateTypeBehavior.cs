/*
 * Builds a menu of create commands for a Bar sub item, a split button's popup or a WPF button's
 * drop-down, with one button per non-hidden type in Types, grouped into sub menus by each type's
 * TypeCategoryAttribute. Clicking a button instantiates that type by its full name, passes the
 * instance to Command, and moves the type to the front of RecentlyCreatedTypes, which is kept to
 * five entries. A recently created sub menu at the top is refilled from the cached buttons each
 * time it asks for item data. Items can only be built after OnAttached, because Items resolves to
 * a different collection for each kind of associated object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Interactivity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Ribbon;
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using static Cysaren.DataModel.Service.WatchConfig;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.UI.Commands;
using Jam.Utils;
using Image = System.Drawing.Image;

namespace Cysaren.ServerSentinel.GUI.Behaviors
{
	/// <summary>
	/// Behavior for creating types.
	/// </summary>
	/// <remarks>
	/// The associated object must either be a <see cref="BarSubItem"/>, a <see cref="BarSplitButtonItem"/> or a <see cref="ButtonBase"/>.
	/// </remarks>
	internal class CreateTypeBehavior : Behavior<DependencyObject>
	{
		public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
			nameof(Command), typeof(ICommand), typeof(CreateTypeBehavior));

		public static readonly DependencyProperty ShowIconsProperty = DependencyProperty.Register(
			nameof(ShowIcons), typeof(bool), typeof(CreateTypeBehavior), new PropertyMetadata(true));

		/// <summary>
		/// Forwards the glyph to the recently created sub menu, which the constructor builds, so it
		/// already exists when any property changes.
		/// </summary>
		public static readonly DependencyProperty RecentlyCreatedGlyphProperty =
			DependencyProperty.Register(nameof(RecentlyCreatedGlyph), typeof(ImageSource), typeof(CreateTypeBehavior),
				new PropertyMetadata(null, (sender, e) =>
				{
					var behavior = (CreateTypeBehavior)sender;
					behavior._recentlyCreatedItems.Glyph = e.NewValue as ImageSource;
				}));

		public static readonly DependencyProperty RecentlyCreatedGlyphLargeProperty =
			DependencyProperty.Register(nameof(RecentlyCreatedGlyphLarge), typeof(ImageSource), typeof(CreateTypeBehavior),
				new PropertyMetadata(null, (sender, e) =>
				{
					var behavior = (CreateTypeBehavior)sender;
					behavior._recentlyCreatedItems.LargeGlyph = e.NewValue as ImageSource;
				}));

		/// <summary>
		/// The default list instance is shared by every behavior that doesn't set its own list. The
		/// callback runs only on a change, so the sub menu stays hidden until a value is set, and
		/// setting null hides it again.
		/// </summary>
		public static readonly DependencyProperty RecentlyCreatedTypesProperty =
			DependencyProperty.Register(nameof(RecentlyCreatedTypes), typeof(IEnumerable<System.Type>),
				typeof(CreateTypeBehavior),
				new PropertyMetadata(new List<System.Type>(), (o, args) =>
				{
					var behavior = (CreateTypeBehavior)o;
					behavior._recentlyCreatedItems.IsVisible = args.NewValue != null;
				}));

		/// <summary>
		/// Before attaching, Items has no collection to fill, so the build is skipped here and
		/// OnAttached does it instead.
		/// </summary>
		public static readonly DependencyProperty TypesProperty = DependencyProperty.Register(
			nameof(Types), typeof(IEnumerable<System.Type>), typeof(CreateTypeBehavior),
			new PropertyMetadata((o, args) =>
			{
				var behavior = (CreateTypeBehavior)o;

				if (behavior.AssociatedObject != null)
					behavior.CreatePopupItems();
			}));

		/// <summary>
		/// Every button created for Types, matched by its Tag type to fill the recently created sub
		/// menu.
		/// </summary>
		private readonly IList<BarButtonItem> _typesItemCache;
		private readonly BarSubItem _recentlyCreatedItems;
		private PopupMenu _rightPopup;

		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}

		/// <summary>
		/// For a split button this casts the popup assigned in OnAttached, and for a ButtonBase it
		/// needs _rightPopup, so it must not be read before OnAttached.
		/// </summary>
		private CommonBarItemCollection Items
		{
			get
			{
				var barSubItem = AssociatedObject as BarSubItem;
				if (barSubItem != null)
					return barSubItem.Items;

				var barSplitButtonItem = AssociatedObject as BarSplitButtonItem;
				if (barSplitButtonItem != null)
					return ((PopupMenu)barSplitButtonItem.PopupControl).Items;

				return _rightPopup.Items;
			}
		}

		public bool ShowIcons
		{
			get { return (bool)GetValue(ShowIconsProperty); }
			set { SetValue(ShowIconsProperty, value); }
		}

		public ImageSource RecentlyCreatedGlyph
		{
			get { return (ImageSource)GetValue(RecentlyCreatedGlyphProperty); }
			set { SetValue(RecentlyCreatedGlyphProperty, value); }
		}

		public ImageSource RecentlyCreatedGlyphLarge
		{
			get { return (ImageSource)GetValue(RecentlyCreatedGlyphLargeProperty); }
			set { SetValue(RecentlyCreatedGlyphLargeProperty, value); }
		}

		public IList<System.Type> RecentlyCreatedTypes
		{
			get { return (IList<System.Type>)GetValue(RecentlyCreatedTypesProperty); }
			set { SetValue(RecentlyCreatedTypesProperty, value); }
		}

		public IEnumerable<System.Type> Types
		{
			get { return (IEnumerable<System.Type>)GetValue(TypesProperty); }
			set { SetValue(TypesProperty, value); }
		}

		public CreateTypeBehavior()
		{
			_typesItemCache = new List<BarButtonItem>();
			_recentlyCreatedItems = new BarSubItem
			                        {
				                        Content = CreateTypeBehaviorResources.Button_RecentlyCreated_Content,
				                        IsVisible = false
			                        };
			// Disabled placeholder that stays in place as long as RecentlyCreatedTypes is empty
			// when the sub menu opens.
			_recentlyCreatedItems.Items.Add(new BarStaticItem
			                                {
				                                Content = CreateTypeBehaviorResources.Label_Empty_Content,
				                                IsEnabled = false
			                                });
			_recentlyCreatedItems.SetValue(RibbonControl.AllowAddingToToolbarProperty, false);
			_recentlyCreatedItems.GetItemData += RecentlyCreatedItemsOnGetItemData;
		}

		/// <summary>
		/// Expects Items to be empty and Types to be non-empty, because Types.First() throws on an
		/// empty sequence.
		/// </summary>
		private void CreateItems()
		{
			var itemsBySubItem = new Dictionary<Enum, BarSubItem>();

			foreach (var type in Types)
			{
				if (type.IsHidden())
					continue;

				var item = CreateItem(type);
				_typesItemCache.Add(item);

				var attribute = type.GetCustomAttribute<TypeCategoryAttribute>();
				var category = attribute?.Category;
				// Types without a category go straight to the top level, and the others share one
				// sub menu per category value, created on first use.
				if (category == null)
					Items.Add(item);
				else
					itemsBySubItem.GetOrAdd(category, enumValue => CreateSubItem(enumValue)).Items.Add(item);
			}

			itemsBySubItem.Values.ForEach(item => InsertRecentlyCreatedItems(item.Items));

			// The default category is enum value 0 of the category enum of the first type in
			// Types, including hidden types. If that type has no category attribute, there is no
			// default and every sub menu is treated alike.
			var categoryAttribute = Types.First().GetCustomAttribute<TypeCategoryAttribute>();
			var enumType = categoryAttribute?.Category.GetType();
			var defaultCategory = enumType == null ? null : (Enum)Enum.ToObject(enumType, 0);

			// Non-default sub menus are added now so they are sorted together with the
			// uncategorized buttons, while the default one is held back.
			var subItems = itemsBySubItem.Where(kvp => !kvp.Key.Equals(defaultCategory)).Select(kvp => kvp.Value);

			Items.AddRange(subItems);

			InsertRecentlyCreatedItems(Items);

			// It is added after sorting, so the default category's sub menu ends up last.
			if (defaultCategory != null && itemsBySubItem.ContainsKey(defaultCategory))
				Items.Add(itemsBySubItem[defaultCategory]);

			// Both inserts go to index 0, so the recently created sub menu ends up first and the
			// separator second.
			Items.Insert(0, new BarItemSeparator());
			Items.Insert(0, _recentlyCreatedItems);
		}

		/// <summary>
		/// Icons are read only when the button is created, so a later change to ShowIcons takes
		/// effect only at the next rebuild.
		/// </summary>
		private BarButtonItem CreateItem(System.Type type)
		{
			var item = new BarButtonItem
			           {
				           Content = type.GetDisplayName(),
				           Hint = type.GetDescription(),
				           Command = new DelegateCommand(o =>
				                                         {
					                                         // Each click creates a new instance and hands it to
					                                         // whatever Command is bound at that moment.
					                                         var instance = InstanceFactory.InstantiateByName(type.FullName);
					                                         Command.Execute(instance);
				                                         }),
				           Tag = type
			           };

			if (ShowIcons)
			{
				item.Glyph = type.GetIcon(IconSize.Size16)?.ToBitmapImage();
				item.LargeGlyph = type.GetIcon(IconSize.Size32)?.ToBitmapImage();
			}
			AutomationProperties.SetAutomationId(item, type.Name);
			item.ItemClick += ItemOnItemClick;
			item.SetValue(RibbonControl.AllowAddingToToolbarProperty, false);
			return item;
		}

		private static BarSubItem CreateSubItem(Enum @enum)
		{
			var subItem =
				new BarSubItem
				{
					Content = @enum.GetDisplayName(),
					Glyph = @enum.GetIcon(IconSize.Size16)?.ToBitmapImage(),
					LargeGlyph = @enum.GetIcon(IconSize.Size32)?.ToBitmapImage()
				};
			AutomationProperties.SetAutomationId(subItem, @enum.ToString());
			subItem.SetValue(RibbonControl.AllowAddingToToolbarProperty, false);
			return subItem;
		}

		private void ItemOnItemClick(object sender, ItemClickEventArgs itemClickEventArgs)
		{
			// Removing and then inserting at 0 moves an existing type to the front instead of
			// listing it twice: clicking C with [A, B, C] gives [C, A, B].
			var barButton = (BarButtonItem)sender;

			// reinsert the newly created type at the top.
			RecentlyCreatedTypes.Remove((System.Type)barButton.Tag);
			RecentlyCreatedTypes.Insert(0, (System.Type)barButton.Tag);

			// Each click adds at most one entry, so dropping index 5 keeps the cap: [A, B, C, D,
			// E] plus F gives [F, A, B, C, D, E], and then E is removed.
			if (RecentlyCreatedTypes.Count > 5)
				RecentlyCreatedTypes.RemoveAt(5);
		}

		/// <summary>
		/// The cache is cleared together with Items, so buttons from an earlier Types set are not
		/// offered in the recently created list.
		/// </summary>
		private void CreatePopupItems()
		{
			Items.Clear();
			_typesItemCache.Clear();
			CreateItems();

			var splitButtonItem = AssociatedObject as BarSplitButtonItem;
			// The split button's main part runs the command of a button made for the first type.
			// That button is neither shown nor cached, so its clicks don't update
			// RecentlyCreatedTypes.
			if (splitButtonItem != null)
				splitButtonItem.Command = CreateItem(Types.First()).Command;
		}

		/// <summary>
		/// Throws NotSupportedException when there is no associated object or when it is none of
		/// the three supported kinds, and a BarSubItem needs no setup.
		/// </summary>
		protected override void OnAttached()
		{
			var dependencyObject = AssociatedObject;
			if (dependencyObject == null)
				throw new NotSupportedException();

			if (!(dependencyObject is BarSubItem))
			{
				var splitButtonItem = dependencyObject as BarSplitButtonItem;
				if (splitButtonItem != null)
				{
					splitButtonItem.PopupControl = new PopupMenu();
				}
				else
				{
					var buttonBase = dependencyObject as ButtonBase;
					if (buttonBase == null)
						throw new NotSupportedException();

					buttonBase.Click += ButtonBaseOnClick;
					_rightPopup = new PopupMenu
					              {
						              PlacementTarget = buttonBase,
						              Placement = PlacementMode.Bottom,
						              VerticalOffset = 2,
						              HorizontalOffset = -2
					              };
				}
			}

			// Covers the case where Types was set before attaching and the callback skipped the
			// build; the Count check prevents a second build.
			if (Types != null && Items.Count == 0)
				CreatePopupItems();

			base.OnAttached();
		}

		private void RecentlyCreatedItemsOnGetItemData(object sender, System.EventArgs e)
		{
			var subitem = (BarSubItem)sender;
			if (RecentlyCreatedTypes.IsEmpty())
			{
				return;
			}

			// Replaces the placeholder and any earlier entries.
			subitem.Items.Clear();
			// Reuses the cached buttons for the first five types, matched by Tag, and skips types
			// with no cached button, such as hidden ones. SingleOrDefault throws if Types lists a
			// type twice, because each listing gets its own cached button.
			RecentlyCreatedTypes.Take(5)
			                    .Select(t => _typesItemCache.SingleOrDefault(barButtonItem => 
				                    Equals(barButtonItem.Tag, t)))
			                    .Where(item => item != null)
			                    .ForEach(subitem.Items.Add);
		}

		/// <summary>
		/// Sorts the items: sub items first, then a separator and the button items.
		/// </summary>
		/// <param name="items">The collection to sort.</param>
		private static void InsertRecentlyCreatedItems(CommonBarItemCollection items)
		{
			//split into subitems with popups and normal buttons
			var subItems = new List<BarSubItem>();
			// Only entries that are BarButtonItem are collected, and a type check sorts each one
			// into the sub item or plain button list.
			var buttonItems = new List<BarButtonItem>();
			foreach (BarButtonItem buttonItem in items.OfType<BarButtonItem>())
			{
				var subItem = buttonItem as BarSubItem;
				if (subItem != null)
					subItems.Add(subItem);
				else
					buttonItems.Add(buttonItem);
			}

			// Clear removes every entry, separators included, and only the items collected above
			// are added back.
			items.Clear();

			//add the subitems first
			subItems.OrderBy(item => item.Content)
			        .ForEach(items.Add);

			//then add separator and button items
			if (subItems.Any() && buttonItems.Any())
				items.Add(new BarItemSeparator());

			// Content is typed as object, so sorting uses the default comparer and needs contents
			// that can be compared with each other, such as all strings.
			buttonItems.OrderBy(item => item.Content)
			           .ForEach(items.Add);
		}

		private void ButtonBaseOnClick(object sender, RoutedEventArgs e)
		{
			((Popup)_rightPopup).IsOpen = true;
		}
	}
}
