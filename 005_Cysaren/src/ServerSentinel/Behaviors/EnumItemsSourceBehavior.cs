/*
 * Fills a control's item list with one EnumMemberInfo per value of an enum type, so a selector
 * shows readable names while holding the enum values. Subclasses name the three dependency
 * properties of the target control: display path, items source and value path. On attach, the
 * display and value paths point at EnumMemberInfo's DisplayName and EnumMember, and Initialize
 * builds the list. Any later change to EnumType, SortMode, IsLocalized or SplitNames rebuilds the
 * list through the same Initialize call, which does nothing until a control is attached and
 * EnumType is set.
 */
using Cysaren.ExtensionMethods;
using Jam.ResourceUtils;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Cysaren.ServerSentinel.Behaviors
{
    public abstract class EnumItemsSourceBehavior<T> : Behavior<T> where T : Control
    {
        #region Public Static Fields

        public static readonly DependencyProperty EnumTypeProperty;
        public static readonly DependencyProperty IsLocalizedProperty;
        public static readonly DependencyProperty SortModeProperty;
        public static readonly DependencyProperty SplitNamesProperty;

        #endregion

        #region Construction

        /// <summary>
        /// Each registration uses Initialize as its change callback, so setting any of the four
        /// properties rebuilds the item list. EnumType has no default and stays null until set.
        /// IsLocalized and SplitNames both default to true, so SplitNames only takes effect once
        /// IsLocalized is set to false.
        /// </summary>
        static EnumItemsSourceBehavior()
        {
            // Register DependencyProperties
            EnumTypeProperty = DependencyProperty.Register("EnumType", typeof(Type), typeof(EnumItemsSourceBehavior<T>), new FrameworkPropertyMetadata(delegate(DependencyObject x, DependencyPropertyChangedEventArgs y) { ((EnumItemsSourceBehavior<T>)x).Initialize(); }));
            SortModeProperty = DependencyProperty.Register("SortMode", typeof(EnumMembersSortMode), typeof(EnumItemsSourceBehavior<T>), new FrameworkPropertyMetadata(EnumMembersSortMode.Default, delegate(DependencyObject x, DependencyPropertyChangedEventArgs y) { ((EnumItemsSourceBehavior<T>)x).Initialize(); }));
            IsLocalizedProperty = DependencyProperty.Register("IsLocalized", typeof(bool), typeof(EnumItemsSourceBehavior<T>), new FrameworkPropertyMetadata(true, delegate(DependencyObject x, DependencyPropertyChangedEventArgs y) { ((EnumItemsSourceBehavior<T>)x).Initialize(); }));
            SplitNamesProperty = DependencyProperty.Register("SplitNames", typeof(bool), typeof(EnumItemsSourceBehavior<T>), new FrameworkPropertyMetadata(true, delegate(DependencyObject x, DependencyPropertyChangedEventArgs y) { ((EnumItemsSourceBehavior<T>)x).Initialize(); }));
        }

        protected EnumItemsSourceBehavior()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the underlying <see cref="Enum"/> type.
        /// </summary>
        public Type EnumType
        {
            get { return (Type)GetValue(EnumTypeProperty); }
            set { SetValue(EnumTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="EnumType"/> should be localized.
        /// </summary>
        public bool IsLocalized
        {
            get { return (bool)GetValue(IsLocalizedProperty); }
            set { SetValue(IsLocalizedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the <see cref="EnumMembersSortMode"/> for the <see cref="EnumType"/>.
        /// </summary>
        public EnumMembersSortMode SortMode
        {
            get { return (EnumMembersSortMode)GetValue(SortModeProperty); }
            set { SetValue(SortModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the <see cref="EnumType"/> should be split.
        /// </summary>
        public bool SplitNames
        {
            get { return (bool)GetValue(SplitNamesProperty); }
            set { SetValue(SplitNamesProperty, value); }
        }

        #endregion

        #region Event Triggers

        /// <summary>
        /// Property changes made before attachment are skipped by Initialize's null check, so this
        /// call is what first applies them. The paths are set before the items source is filled.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
            // container.DisplayMemberPath
            AssociatedObject.SetValue(DisplayMemberDependencyProperty, TExtensions.GetPropertyName((EnumMemberInfo)null, (EnumMemberInfo x) => x.DisplayName));
            // container.ValueMember
            AssociatedObject.SetValue(ValueMemberDependencyProperty, TExtensions.GetPropertyName((EnumMemberInfo)null, (EnumMemberInfo x) => x.EnumMember));
            Initialize();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Subclasses return the control property that receives the display member path.
        /// </summary>
        protected abstract DependencyProperty DisplayMemberDependencyProperty { get; }

        /// <summary>
        /// Subclasses return the control property that receives the built EnumMemberInfo array.
        /// </summary>
        protected abstract DependencyProperty ItemSourceDependencyProperty { get; }

        /// <summary>
        /// Subclasses return the control property that receives the value member path, so the
        /// selected value is the enum member itself.
        /// </summary>
        protected abstract DependencyProperty ValueMemberDependencyProperty { get; }

        #endregion

        #region Methods

        /// <summary>
        /// pType must be an enum type, since Enum.GetValues throws ArgumentException otherwise.
        /// Values arrive in order of their underlying values, not declaration order. IsLocalized
        /// takes precedence: when it is true, the name comes from GetDisplayName and pSplitNames is
        /// ignored. Description is always string.Empty here.
        /// </summary>
        private static IEnumerable<EnumMemberInfo> GetEnumMembers(Type pType, bool pIsLocalized, bool pSplitNames, EnumMembersSortMode pSortMode)
        {
            var lOutput = Enum.GetValues(pType)
                              .Cast<Enum>()
                              .Select(enumMember => new EnumMemberInfo(enumMember,
                                                                       (pIsLocalized ? enumMember.GetDisplayName() : (pSplitNames ? enumMember.ToString().SplitCamelCase() : enumMember.ToString())),
                                                                       string.Empty));
            // ToArray materializes the query, so the control gets a fixed list rather than a lazy
            // sequence that would rebuild the items on every enumeration.
            return SortEnumMembers(lOutput, pSortMode).ToArray();
        }

        /// <summary>
        /// OrderBy and OrderByDescending are stable and use the default culture-sensitive string
        /// comparer. Members with equal display names keep their relative order.
        /// </summary>
        private static IEnumerable<EnumMemberInfo> SortEnumMembers(IEnumerable<EnumMemberInfo> pEnumMembers, EnumMembersSortMode pSortMode)
        {
            switch (pSortMode)
            {
                case EnumMembersSortMode.DisplayName:
                    return pEnumMembers.OrderBy(x => x.DisplayName);
                case EnumMembersSortMode.DisplayNameDescending:
                    return pEnumMembers.OrderByDescending(x => x.DisplayName);
                // Default, and any unlisted mode, keeps the value order produced by
                // Enum.GetValues.
                default:
                    // Return original sequence.
                    return pEnumMembers;
            }
        }

        private void Initialize()
        {
            if (AssociatedObject == null || EnumType == null)
                return;
            // Each call replaces the whole items source with a new array rather than changing the
            // existing one.
            AssociatedObject.SetValue(ItemSourceDependencyProperty, GetEnumMembers(EnumType, IsLocalized, SplitNames, SortMode));
        }

        #endregion
    }
}
