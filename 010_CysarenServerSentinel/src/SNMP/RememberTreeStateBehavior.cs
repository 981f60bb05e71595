/*
 * Keeps a DevExpress tree list view's expanded nodes and selection when its items source is
 * replaced. Expand, collapse and selection events record row objects into sets as the user works.
 * When the items source changes, the view collapses everything and re-expands the nodes whose
 * content matches a recorded row. It then restores the selection, by content when a selection mode
 * is set and through the one saved item otherwise. Restoring depends on GetNodeByContent finding
 * the recorded objects in the new source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace Cysaren.ServerSentinel.SNMP
{
	public class RememberTreeStateBehavior : Behavior<TreeListView>
	{
		/// <summary>
		/// Contents of the selected nodes, kept by OnSelectionChanged and used only when the
		/// selection mode is not None.
		/// </summary>
		private readonly ISet<object> contents = new HashSet<object>();
		/// <summary>
		/// Row objects of the expanded nodes; collapsing a node removes its row again.
		/// </summary>
		private readonly ISet<object> rows = new HashSet<object>();

		/// <summary>
		/// Source the saved state belongs to; OnSelectedItemChanged ignores events raised while the
		/// control holds a different source.
		/// </summary>
		private object itemsSource;
		private object savedItem;

		protected override void OnAttached()
		{
			itemsSource = AssociatedObject.DataControl.ItemsSource;
			AssociatedObject.NodeExpanded += OnNodeExpansionChanged;
			AssociatedObject.NodeCollapsed += OnNodeExpansionChanged;
			AssociatedObject.DataControl.ItemsSourceChanged += OnItemsSourceChanged;
			AssociatedObject.DataControl.SelectedItemChanged += OnSelectedItemChanged;

			var control = AssociatedObject.DataControl as TreeListControl;
			if ( control != null ) {
				control.SelectionChanged += OnSelectionChanged;
			}

			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.NodeExpanded -= OnNodeExpansionChanged;
			AssociatedObject.NodeCollapsed -= OnNodeExpansionChanged;
			AssociatedObject.DataControl.ItemsSourceChanged -= OnItemsSourceChanged;
			AssociatedObject.DataControl.SelectedItemChanged -= OnSelectedItemChanged;

			var control = AssociatedObject.DataControl as TreeListControl;
			if ( control != null ) {
				control.SelectionChanged -= OnSelectionChanged;
			}

			base.OnDetaching();
		}

		private void OnItemsSourceChanged( object pSender, ItemsSourceChangedEventArgs pE )
		{
			var treeListView = AssociatedObject;
			// Collapse first so that only recorded rows end up expanded; rows missing from the new
			// source have no node and are skipped.
			treeListView.CollapseAllNodes();

			foreach ( object row in rows ) {
				TreeListNode node = AssociatedObject.GetNodeByContent( row );
				if ( node != null ) {
					node.IsExpanded = true;
				}
			}

			if ( AssociatedObject.DataControl.SelectionMode != MultiSelectMode.None ) {
				AssociatedObject.DataControl.UnselectAll();

				foreach ( object content in contents ) {
					TreeListNode node = AssociatedObject.GetNodeByContent( content );
					if ( node != null ) {
						AssociatedObject.DataControl.SelectItem( node.RowHandle );
					}
				}
			} else {
				AssociatedObject.DataControl.SelectedItem = savedItem;
			}

			// Updated only after restoring, so SelectedItemChanged events raised by the restore
			// see a mismatched source and leave savedItem as it was.
			itemsSource = pE.NewItemsSource;
		}

		private void OnNodeExpansionChanged( object pSender, TreeListNodeEventArgs pE )
		{
			if ( pE.Node.IsExpanded ) {
				rows.Add( pE.Row );
			} else {
				rows.Remove( pE.Row );
			}
		}

		private void OnSelectedItemChanged( object pSender, SelectedItemChangedEventArgs pE )
		{
			if ( !Equals( itemsSource, AssociatedObject.DataControl.ItemsSource ) ) {
				return;
			}
			savedItem = pE.NewItem;
		}

		private void OnSelectionChanged( object pSender, TreeListSelectionChangedEventArgs pE )
		{
			var action = pE.Action;
			// Actions other than Add and Remove leave the set unchanged.
			switch ( action ) {
			case CollectionChangeAction.Remove:
				contents.Remove( pE.Node.Content );
				return;
			case CollectionChangeAction.Add:
				contents.Add( pE.Node.Content );
				return;
			}
		}
	}
}
