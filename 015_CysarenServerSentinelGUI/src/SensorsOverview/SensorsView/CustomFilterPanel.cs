/*
 * Connects a caller-supplied predicate to a DevExpress grid so that data items the predicate
 * rejects are hidden. Assigning GridControl subscribes the panel to the view's CustomNodeFilter
 * event when the grid's view is a TreeListView, and otherwise to the grid's CustomRowFilter event,
 * detaching from the previous grid in the same way. Setting Filter switches IsFilterEnabled, and
 * each change of IsFilterEnabled calls RefreshData so the grid runs its filter events again.
 * ClearFilterCommand sets Filter to null, which turns filtering off.
 */
#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

using Cysaren.UI.Commands;

#endregion

namespace Cysaren.ServerSentinel.GUI.SensorsOverview.SensorsView
{
	public class CustomFilterPanel : Control
	{
		#region Public Statics

		public static readonly DependencyProperty CanEnableFilterProperty;

		public static readonly DependencyProperty ClearFilterCommandProperty;

		public static readonly DependencyProperty FilterProperty;

		public static readonly DependencyProperty FilterTextProperty;

		public static readonly DependencyProperty GridControlProperty;

		public static readonly DependencyProperty IsFilterEnabledProperty;

		#endregion

		#region Public Properties

		public bool CanEnableFilter
		{
			get
			{
				return ( bool )GetValue( CanEnableFilterProperty );
			}
			set
			{
				SetValue( CanEnableFilterProperty, value );
			}
		}

		public ICommand ClearFilterCommand
		{
			get
			{
				return ( ICommand )GetValue( ClearFilterCommandProperty );
			}
			set
			{
				SetValue( ClearFilterCommandProperty, value );
			}
		}

		public Func< object, bool > Filter
		{
			get
			{
				return ( Func< object, bool > )GetValue( FilterProperty );
			}
			set
			{
				SetValue( FilterProperty, value );
			}
		}

		public string FilterText
		{
			get
			{
				return ( string )GetValue( FilterTextProperty );
			}
			set
			{
				SetValue( FilterTextProperty, value );
			}
		}

		public GridControl GridControl
		{
			get
			{
				return ( GridControl )GetValue( GridControlProperty );
			}
			set
			{
				SetValue( GridControlProperty, value );
			}
		}

		public bool IsFilterEnabled
		{
			get
			{
				return ( bool )GetValue( IsFilterEnabledProperty );
			}
			set
			{
				SetValue( IsFilterEnabledProperty, value );
			}
		}

		#endregion

		#region Construction and Destruction

		static CustomFilterPanel()
		{
			CanEnableFilterProperty = DependencyProperty.Register( "CanEnableFilter", typeof( bool ), typeof( CustomFilterPanel ), new PropertyMetadata( false ) );
			ClearFilterCommandProperty = DependencyProperty.Register( "ClearFilterCommand", typeof( ICommand ), typeof( CustomFilterPanel ), new PropertyMetadata( null ) );
			DefaultStyleKeyProperty.OverrideMetadata( typeof( CustomFilterPanel ), new FrameworkPropertyMetadata( typeof( CustomFilterPanel ) ) );
			// Filter binds two-way by default, so a null written by the clear command flows back
			// to the bound source.
			FilterProperty = DependencyProperty.Register( "Filter", typeof( Func< object, bool > ), typeof( CustomFilterPanel ), new FrameworkPropertyMetadata( null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnFilterChanged ) );
			FilterTextProperty = DependencyProperty.Register( "FilterText", typeof( string ), typeof( CustomFilterPanel ), new PropertyMetadata( null ) );
			GridControlProperty = DependencyProperty.Register( "GridControl", typeof( GridControl ), typeof( CustomFilterPanel ), new PropertyMetadata( null, OnGridControlChanged ) );
			IsFilterEnabledProperty = DependencyProperty.Register( "IsFilterEnabled", typeof( bool ), typeof( CustomFilterPanel ), new PropertyMetadata( false, OnIsFilterEnabledChanged ) );
		}

		public CustomFilterPanel()
		{
			// Each instance gets its own command, bound to that panel's Filter.
			ClearFilterCommand = new DelegateCommand( OnClearFilterCommand );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only ever hides items: an item the predicate accepts is left unhandled, so the grid's
		/// normal filtering still decides whether it shows. For example, Filter returning false
		/// sets Visible to false and then Handled to true, while returning true changes neither.
		/// </summary>
		private void DoFilter( object obj, Action< bool > setHandled, Action< bool > setVsible )
		{
			if( !IsFilterEnabled )
			{
				return;
			}

			if( Filter( obj ) )
			{
				return;
			}

			setVsible( false );
			setHandled( true );
		}

		private void OnCustomNodeFilter( object sender, TreeListNodeFilterEventArgs e )
		{
			// Another handler has already decided this node, so its result is kept.
			if( e.Handled )
			{
				return;
			}

			// The node's content is the bound data item, and it is what the predicate receives.
			var obj = e.Node.Content;
			DoFilter( obj, r => e.Handled = r, r => e.Visible = r );
		}

		private void OnCustomRowFilter( object sender, RowFilterEventArgs e )
		{
			if( e.Handled )
			{
				return;
			}

			// Maps the row's index in the list source to its data object, so Filter sees the same
			// kind of item as in the tree case.
			var obj = e.Source.GetRowByListIndex( e.ListSourceRowIndex );
			DoFilter( obj, r => e.Handled = r, r => e.Visible = r );
		}

		private static void OnFilterChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
		{
			var sensorsFilterPanel = ( CustomFilterPanel )sender;
			// Setting a filter enables filtering and null disables it; only a real change of this
			// value triggers the refresh.
			sensorsFilterPanel.IsFilterEnabled = e.NewValue != null;
			// A filter replaced by another leaves IsFilterEnabled true, so the grid is refreshed here.
			if( e.OldValue != null && e.NewValue != null )
			{
				OnIsFilterEnabledChanged( sender, e );
			}
		}

		private static void OnGridControlChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
		{
			var sensorsFilterPanel = ( CustomFilterPanel )sender;

			// Detaching from the old grid stops its rows from still consulting this panel's
			// filter.
			var oldValue = e.OldValue as GridControl;
			if( oldValue != null )
			{
				var oldTreeView = oldValue.View as TreeListView;
				if( oldTreeView != null )
				{
					oldTreeView.CustomNodeFilter -= sensorsFilterPanel.OnCustomNodeFilter;
				}
				else
				{
					oldValue.CustomRowFilter -= sensorsFilterPanel.OnCustomRowFilter;
				}
			}

			var newValue = e.NewValue as GridControl;
			if( newValue == null )
			{
				return;
			}

			// The choice between the node event and the row event depends on the view the grid has
			// when it is assigned.
			var treeView = newValue.View as TreeListView;
			if( treeView != null )
			{
				treeView.CustomNodeFilter += sensorsFilterPanel.OnCustomNodeFilter;
			}
			else
			{
				newValue.CustomRowFilter += sensorsFilterPanel.OnCustomRowFilter;
			}
		}

		private static void OnIsFilterEnabledChanged( DependencyObject sender, DependencyPropertyChangedEventArgs e )
		{
			var sensorsFilterPanel = ( CustomFilterPanel )sender;

			var gridControl = sensorsFilterPanel.GridControl;
			// With no grid attached there is nothing to refresh.
			if( gridControl == null )
			{
				return;
			}

			gridControl.RefreshData();
		}

		private void OnClearFilterCommand()
		{
			// Setting null goes through OnFilterChanged, which clears IsFilterEnabled and so
			// refreshes the grid with every row shown.
			Filter = null;
		}

		#endregion
	}
}
