/*
 * An editor control that shows one item per member of an enum type and keeps the bound EditValue
 * in step with the items' checked state. EditValue may be an enum value, whose bits are combined
 * with OR and AND, or an ICollection of an enum type, whose Contains, Add and Remove are called by
 * reflection. The template must supply an ItemsControl named PART_ItemsHost: OnApplyTemplate
 * captures it, and UpdateItems fills it with EnumItem objects whose get and set delegates point
 * back at IsValueSelected and SetValueSelected. A change of EditValue rebuilds the items, and a
 * change of size resets the widths of the item containers.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cysaren.ExtensionMethods;

#endregion

namespace Cysaren.ServerSentinel.GUI.Controls
{
    [TemplatePart(Name = "PART_ItemsHost", Type = typeof(ItemsControl))]
    public class EnumEdit : Control
    {
        #region Constants and Fields

        /// <summary>
        /// It is registered in the static constructor as two-way by default, so toggling an item
        /// writes the new value back to the bound source.
        /// </summary>
        public static readonly DependencyProperty EditValueProperty;

        private const string ItemsHostPartName = "PART_ItemsHost";

        /// <summary>
        /// This stays null until a template with the part is applied, and UpdateItems and
        /// OnPropertyChanged do nothing while it is null.
        /// </summary>
        ItemsControl itemsHost;

        /// <summary>
        /// Holds the sum of the containers' actual widths. It is measured on the first ActualHeight
        /// change, kept after that, and compared with each new ActualWidth.
        /// </summary>
        double? totalItemsWidth;

        #endregion

        #region Public Properties

        public object EditValue
        {
            get { return (object)this.GetValue(EditValueProperty); }
            set { this.SetValue(EditValueProperty, value); }
        }

        #endregion

        #region Constructors

        static EnumEdit()
        {
            EditValueProperty = DependencyProperty.Register(
                "EditValue", typeof(object), typeof(EnumEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

            // Points the default style lookup at this type, so the theme's style and template for
            // EnumEdit apply.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(EnumEdit), new FrameworkPropertyMetadata(typeof(EnumEdit)));
        }

        #endregion

        #region Implementation

        /// <summary>
        /// For an enum value, HasFlag checks that every bit of value is set, so a member whose
        /// value is zero always counts as selected. For a collection, the check uses its Contains
        /// method.
        /// </summary>
        bool IsValueSelected(Enum value)
        {
            if (EditValue is Enum enumValue)
                return enumValue.HasFlag(value);

            if (EditValue.GetType().ImplementsInterface(typeof(ICollection<>)) &&
                EditValue.GetType().GetGenericArguments()[0].IsEnum)
            {
                return (bool)EditValue.GetType().GetMethod("Contains").Invoke(EditValue, new object[] { value });
            }

            return false;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // If the part is missing or of another type, itemsHost stays null and the control
            // shows no items.
            if (GetTemplateChild("PART_ItemsHost") is ItemsControl host)
            {
                itemsHost = host;
                UpdateItems();
            }
        }

        /// <summary>
        /// The whole item list is rebuilt on each change, including the EditValue assignment made
        /// by SetValueSelected for enum values.
        /// </summary>
        static void OnEditValueChanged(DependencyObject pSender, DependencyPropertyChangedEventArgs pArgs)
        {
            ((EnumEdit)pSender).UpdateItems();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs pArgs)
        {
            base.OnPropertyChanged(pArgs);

            // The null-conditional makes a missing host give null, which is not false, so both a
            // missing host and an empty item list return here.
            if (itemsHost?.Items.IsEmpty != false)
                return;

            if (!object.Equals(pArgs.Property, ActualHeightProperty))
            {
                // A width change only clears fixed item widths, and only once the new width is at
                // least the cached total. While no total is cached, the comparison with null is
                // false and nothing happens.
                if (object.Equals(pArgs.Property.Name, "ActualWidth"))
                {
                    var hMax = totalItemsWidth;
                    var width = (double)pArgs.NewValue;

                    if (hMax <= width)
                        itemsHost.Items.Cast<object>()
                            .Select(item => (FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item))
                            .ForEach(element => element.Width = double.NaN);
                }
                return;
            }

            var args = new { Width = double.NaN };

            if ((!totalItemsWidth.HasValue))
                totalItemsWidth = itemsHost.Items.Cast<object>()
                    .Select(item => ((FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item)).ActualWidth).Sum();

            var hm = itemsHost.Items.Cast<object>()
                .Select(item => ((FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item)).ActualHeight).Max();

            args = new { Width = itemsHost.Items.Cast<object>()
                    .Select(item => ((FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item)).ActualWidth).Max() };

            // If the new height is within 30% of the tallest item, the items size to content;
            // otherwise every item gets the widest item's width. For example, a tallest item of 20
            // and a height of 25 gives 0.25, so widths are cleared; a height of 40 gives 1.0, so
            // widths are fixed.
            if (Math.Abs(((double)pArgs.NewValue / hm) - 1.0) < 0.3)
                itemsHost.Items.Cast<object>()
                    .Select(item => (FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item))
                    .ForEach(element => element.Width = double.NaN);
            else
                itemsHost.Items.Cast<object>()
                    .Select(item => (FrameworkElement)this.itemsHost.ItemContainerGenerator.ContainerFromItem(item))
                    .ForEach(element => element.Width = args.Width);
        }

        void SetValueSelected(Enum value, bool selected)
        {
            if (EditValue is Enum enumValue)
            {
                // Both values are read as 64-bit unsigned numbers. OR sets the member's bits and
                // AND with the complement clears them, and Enum.ToObject turns the result back
                // into the enum type. For example, with a value of 1, selecting 2 gives 3, and
                // clearing 2 from 3 gives 1.
                EditValue = selected ? (Enum)Enum.ToObject(enumValue.GetType(), Convert.ToUInt64(EditValue, NumberFormatInfo.InvariantInfo) | Convert.ToUInt64(value, NumberFormatInfo.InvariantInfo)) :
                                 (Enum)Enum.ToObject(enumValue.GetType(), Convert.ToUInt64(EditValue, NumberFormatInfo.InvariantInfo) & ~Convert.ToUInt64(value, NumberFormatInfo.InvariantInfo));
            }

            else if (EditValue.GetType().ImplementsInterface(typeof(ICollection<>)) &&
                EditValue.GetType().GetGenericArguments()[0].IsEnum)
            {
                // The collection is changed in place, so EditValue keeps the same reference and no
                // property-change rebuild follows.
                if (selected)
                    EditValue.GetType().GetMethod("Add").Invoke(EditValue, new object[] { value });
                else
                    EditValue.GetType().GetMethod("Remove").Invoke(EditValue, new object[] { value });
            }
        }

        void UpdateItems()
        {
            if (itemsHost == null)
                return;

            // A null value leaves any earlier items in place.
            if (EditValue == null)
                return;

            Type type = null;

            if (EditValue is Enum enumValue)
                type = enumValue.GetType();

            if (EditValue.GetType().ImplementsInterface(typeof(ICollection<>)) &&
                EditValue.GetType().GetGenericArguments()[0].IsEnum)
            {
                type = EditValue.GetType().GetGenericArguments()[0];
            }

            // A value that is neither an enum nor a collection of an enum type is rejected.
            if (type == null)
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Type '{0}' is not supported.", EditValue.GetType()));

            // Items are ordered by display name and not by numeric value.
            itemsHost.ItemsSource = Enum.GetValues(type).Cast<Enum>().Select(item => new EnumItem
            {
                DisplayName = item.GetDisplayName(),
                EnumValue = item,
                GetFunc = IsValueSelected,
                SetFunc = SetValueSelected
            }).OrderBy(item => item.DisplayName);
        }

        #endregion
    }
}
