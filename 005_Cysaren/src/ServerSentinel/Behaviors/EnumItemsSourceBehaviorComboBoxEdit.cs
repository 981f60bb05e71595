/*
 * Adapts the enum behavior to a DevExpress ComboBoxEdit through the LookUpEdit DisplayMember,
 * ItemsSource and ValueMember properties. The editor's value is therefore taken from each item's
 * EnumMember.
 */
#region Using Directives

using DevExpress.Xpf.Editors;

using System.Windows;

#endregion

namespace Cysaren.ServerSentinel.Behaviors
{
	public class EnumItemsSourceBehaviorComboBoxEdit : EnumItemsSourceBehavior<ComboBoxEdit>
	{
		#region Properties

		protected override DependencyProperty DisplayMemberDependencyProperty
		{
			get { return LookUpEdit.DisplayMemberProperty; }
		}

		protected override DependencyProperty ItemSourceDependencyProperty
		{
			get { return LookUpEdit.ItemsSourceProperty; }
		}

		protected override DependencyProperty ValueMemberDependencyProperty
		{
			get { return LookUpEdit.ValueMemberProperty; }
		}

		#endregion
	}
}
