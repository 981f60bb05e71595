/*
 * Adapts the enum behavior to a WPF ComboBox by mapping it onto ItemsControl.DisplayMemberPath,
 * ItemsControl.ItemsSource and Selector.SelectedValuePath.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cysaren.ServerSentinel.Behaviors
{
    public class EnumItemsSourceBehaviorComboBox : EnumItemsSourceBehavior<ComboBox>
    {
        protected override DependencyProperty DisplayMemberDependencyProperty
        {
            get { return ItemsControl.DisplayMemberPathProperty; }
        }

        protected override DependencyProperty ItemSourceDependencyProperty
        {
            get { return ItemsControl.ItemsSourceProperty; }
        }

        protected override DependencyProperty ValueMemberDependencyProperty
        {
            // Since the base class sets this path to EnumMember, SelectedValue yields the enum
            // value rather than the EnumMemberInfo wrapper.
            get { return Selector.SelectedValuePathProperty; }
        }
    }
}
