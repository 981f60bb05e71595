// Plain stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid, not served): the grid and tree list
// controls, views, columns, nodes, hit-test and event types the product's WPF files name, enough to compile them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
	#region Columns

	/// <summary>
	/// Base of a grid column.
	/// </summary>
	public class BaseColumn : FrameworkContentElement
	{
		public static readonly DependencyProperty HeaderProperty =
			DependencyProperty.Register("Header", typeof(object), typeof(BaseColumn), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty VisibleProperty =
			DependencyProperty.Register("Visible", typeof(bool), typeof(BaseColumn), new FrameworkPropertyMetadata(true));

		public object Header
		{
			get { return this.GetValue(HeaderProperty); }
			set { this.SetValue(HeaderProperty, value); }
		}

		public bool Visible
		{
			get { return (bool)this.GetValue(VisibleProperty); }
			set { this.SetValue(VisibleProperty, value); }
		}

		public int VisibleIndex { get; set; }

		public GridColumnWidth Width { get; set; }

		public double ActualWidth { get; set; }

		public FixedStyle Fixed { get; set; }

		public bool ActualAllowMoving { get; set; } = true;
	}

	/// <summary>
	/// Base of a data column.
	/// </summary>
	public class ColumnBase : BaseColumn
	{
		public static readonly DependencyProperty FieldNameProperty =
			DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SortOrderProperty =
			DependencyProperty.Register("SortOrder", typeof(ColumnSortOrder), typeof(ColumnBase), new FrameworkPropertyMetadata(ColumnSortOrder.None));

		public string FieldName
		{
			get { return (string)this.GetValue(FieldNameProperty); }
			set { this.SetValue(FieldNameProperty, value); }
		}

		public ColumnSortOrder SortOrder
		{
			get { return (ColumnSortOrder)this.GetValue(SortOrderProperty); }
			set { this.SetValue(SortOrderProperty, value); }
		}

		public int SortIndex { get; set; } = -1;

		public ColumnSortMode SortMode { get; set; }

		public bool AllowSorting { get; set; } = true;

		public bool ReadOnly { get; set; }

		public BaseEditSettings EditSettings { get; set; }

		public System.Windows.Data.BindingBase Binding { get; set; }

		public bool IsSorted => this.SortOrder != ColumnSortOrder.None;
	}

	/// <summary>
	/// A column of a <see cref="GridControl"/>.
	/// </summary>
	public class GridColumn : ColumnBase
	{
		public static readonly DependencyProperty GroupIndexProperty =
			DependencyProperty.Register("GroupIndex", typeof(int), typeof(GridColumn), new FrameworkPropertyMetadata(-1));

		public int GroupIndex
		{
			get { return (int)this.GetValue(GroupIndexProperty); }
			set { this.SetValue(GroupIndexProperty, value); }
		}

		public bool IsGrouped => this.GroupIndex >= 0;

		public bool AllowGrouping { get; set; } = true;
	}

	/// <summary>
	/// The columns of a grid.
	/// </summary>
	public class GridColumnCollection : ObservableCollection<GridColumn>
	{
		public GridColumn this[string fieldName]
		{
			get
			{
				foreach (var column in this)
				{
					if (column.FieldName == fieldName)
					{
						return column;
					}
				}

				return null;
			}
		}

		public void AddRange(IEnumerable<GridColumn> columns)
		{
			foreach (var column in columns)
			{
				this.Add(column);
			}
		}

		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}
	}

	/// <summary>
	/// The width of a grid column.
	/// </summary>
	public struct GridColumnWidth
	{
		public GridColumnWidth(double value)
			: this(value, GridColumnUnitType.Pixel)
		{
		}

		public GridColumnWidth(double value, GridColumnUnitType unitType)
		{
			this.Value = value;
			this.GridUnitType = unitType;
		}

		public double Value { get; }

		public GridColumnUnitType GridUnitType { get; }

		public static implicit operator GridColumnWidth(double value) => new GridColumnWidth(value);
	}

	/// <summary>
	/// The unit of a <see cref="GridColumnWidth"/>.
	/// </summary>
	public enum GridColumnUnitType
	{
		Auto,
		Pixel,
		Star
	}

	/// <summary>
	/// Where a column is fixed.
	/// </summary>
	public enum FixedStyle
	{
		None,
		Left,
		Right
	}

	/// <summary>
	/// The sort of one column in a grid.
	/// </summary>
	public class GridSortInfo
	{
		public GridSortInfo()
		{
		}

		public GridSortInfo(string fieldName, System.ComponentModel.ListSortDirection sortOrder)
		{
			this.FieldName = fieldName;
			this.SortOrder = sortOrder;
		}

		public string FieldName { get; set; }

		public System.ComponentModel.ListSortDirection SortOrder { get; set; }
	}

	/// <summary>
	/// The sorts of a grid.
	/// </summary>
	public class SortInfoCollection : ObservableCollection<GridSortInfo>
	{
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}
	}

	#endregion

	#region Controls

	/// <summary>
	/// Base of the data controls (grid and tree list).
	/// </summary>
	public class DataControlBase : Control
	{
		public static readonly DependencyProperty ItemsSourceProperty =
			DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty SelectedItemProperty =
			DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty CurrentItemProperty =
			DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

		public static readonly DependencyProperty FilterCriteriaProperty =
			DependencyProperty.Register("FilterCriteria", typeof(CriteriaOperator), typeof(DataControlBase), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty FilterStringProperty =
			DependencyProperty.Register("FilterString", typeof(string), typeof(DataControlBase), new FrameworkPropertyMetadata(string.Empty));

		public object ItemsSource
		{
			get { return this.GetValue(ItemsSourceProperty); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

		public object SelectedItem
		{
			get { return this.GetValue(SelectedItemProperty); }
			set { this.SetValue(SelectedItemProperty, value); }
		}

		public object CurrentItem
		{
			get { return this.GetValue(CurrentItemProperty); }
			set { this.SetValue(CurrentItemProperty, value); }
		}

		public CriteriaOperator FilterCriteria
		{
			get { return (CriteriaOperator)this.GetValue(FilterCriteriaProperty); }
			set { this.SetValue(FilterCriteriaProperty, value); }
		}

		public string FilterString
		{
			get { return (string)this.GetValue(FilterStringProperty); }
			set { this.SetValue(FilterStringProperty, value); }
		}

		public IList SelectedItems { get; set; } = new ArrayList();

		public MultiSelectMode SelectionMode { get; set; }

		public DataViewBase View { get; set; }

		public GridColumnCollection Columns { get; } = new GridColumnCollection();

		public event SelectedItemChangedEventHandler SelectedItemChanged;

		public event CurrentItemChangedEventHandler CurrentItemChanged;

		public event ItemsSourceChangedEventHandler ItemsSourceChanged;

		public object GetRow(int rowHandle)
		{
			return null;
		}

		public int[] GetSelectedRowHandles()
		{
			return new int[0];
		}

		public void BeginSelection()
		{
		}

		public void EndSelection()
		{
		}

		public void UnselectAll()
		{
		}

		public void SelectItem(int rowHandle)
		{
		}

		public void UnselectItem(int rowHandle)
		{
		}

		public void RefreshData()
		{
		}

		public void BeginDataUpdate()
		{
		}

		public void EndDataUpdate()
		{
		}

		public void SaveLayoutToStream(System.IO.Stream stream)
		{
		}

		public void RestoreLayoutFromStream(System.IO.Stream stream)
		{
		}

		public void SaveLayoutToXml(string path)
		{
		}

		public void RestoreLayoutFromXml(string path)
		{
		}
	}

	/// <summary>
	/// The grid control.
	/// </summary>
	public class GridControl : DataControlBase
	{
		public const int InvalidRowHandle = int.MinValue + 1;

		public SortInfoCollection SortInfo { get; } = new SortInfoCollection();

		public bool IsGrouped { get; set; }

		public int GroupCount { get; set; }

		public event GridSelectionChangedEventHandler SelectionChanged;

		public event CustomColumnSortEventHandler CustomColumnSort;

		public event CustomColumnGroupEventHandler CustomColumnGroup;

		public event CustomGroupDisplayTextEventHandler CustomGroupDisplayText;

		public event RowFilterEventHandler CustomRowFilter;

		public bool IsGroupRowHandle(int rowHandle)
		{
			return rowHandle < 0;
		}

		public int GetChildRowCount(int rowHandle)
		{
			return 0;
		}

		public int GetChildRowHandle(int rowHandle, int childIndex)
		{
			return InvalidRowHandle;
		}

		public void ExpandAllGroups()
		{
		}

		public void CollapseAllGroups()
		{
		}

		public object GetRowByListIndex(int listSourceRowIndex)
		{
			return null;
		}

		public bool IsMasterRowExpanded(int rowHandle, object descriptor = null)
		{
			return false;
		}

		public void CollapseMasterRow(int rowHandle, object descriptor = null)
		{
		}

		public void GroupBy(GridColumn column, ColumnSortOrder sortOrder, bool allowSortingByGroupSummary)
		{
			column.SortOrder = sortOrder;
			this.GroupBy(column);
		}

		public event RoutedEventHandler EndGrouping;

		public event RoutedEventHandler EndSorting;

		public void SortBy(GridColumn column, ColumnSortOrder sortOrder)
		{
			column.SortOrder = sortOrder;
		}

		public void SortBy(GridColumn column)
		{
			column.SortOrder = ColumnSortOrder.Ascending;
		}

		public void GroupBy(GridColumn column)
		{
			column.GroupIndex = this.GroupCount++;
		}

		public void GroupBy(string fieldName)
		{
		}

		public void UngroupBy(GridColumn column)
		{
			column.GroupIndex = -1;
		}

		public void UngroupBy(string fieldName)
		{
		}

		public void ClearSorting()
		{
			this.SortInfo.Clear();
		}

		public void ClearGrouping()
		{
			this.GroupCount = 0;
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
	}

	/// <summary>
	/// The tree list control.
	/// </summary>
	public class TreeListControl : DataControlBase
	{
		public event TreeListSelectionChangedEventHandler SelectionChanged;
	}

	/// <summary>
	/// How many rows can be selected.
	/// </summary>
	public enum MultiSelectMode
	{
		None,
		Row	}

	#endregion

	#region Views

	/// <summary>
	/// Base of the views of a data control.
	/// </summary>
	public class DataViewBase : Control
	{
		public DataControlBase DataControl { get; set; }

		public ShowSearchPanelMode ShowSearchPanelMode { get; set; }

		public DevExpress.Xpf.Editors.SearchControl SearchControl { get; set; }

		public BarManagerActionCollection RowCellMenuCustomizations { get; } = new BarManagerActionCollection();

		public event RowDoubleClickEventHandler RowDoubleClick;

		public event GridMenuEventHandler ShowGridMenu;

		public void ShowPrintPreview(FrameworkElement owner)
		{
		}

		public void ShowPrintPreviewDialog(Window owner)
		{
		}

		public void Print()
		{
		}

		public void ExportToCsv(string filePath)
		{
		}

		public void ExportToCsv(string filePath, DevExpress.XtraPrinting.CsvExportOptions options)
		{
		}

		public void ExportToXlsx(string filePath)
		{
		}

		public void ExportToXls(string filePath)
		{
		}

		public void ExportToHtml(string filePath)
		{
		}

		public void ExportToRtf(string filePath)
		{
		}

		public void ExportToText(string filePath)
		{
		}

		public void ExportToText(string filePath, DevExpress.XtraPrinting.TextExportOptions options)
		{
		}

		public void ExportToText(System.IO.Stream stream, DevExpress.XtraPrinting.TextExportOptions options)
		{
		}

		public void ExportToPdf(string filePath)
		{
		}

		public void ExportToImage(string filePath)
		{
		}

		public void ExportToImage(string filePath, DevExpress.XtraPrinting.ImageExportOptions options)
		{
		}

		public void ExportToMht(string filePath)
		{
		}

		public void ExportToXps(string filePath)
		{
		}

		public int GetRowHandleByMouseEventArgs(MouseEventArgs e)
		{
			return GridControl.InvalidRowHandle;
		}

		public FrameworkElement GetRowElementByRowHandle(int rowHandle)
		{
			return null;
		}
	}

	/// <summary>
	/// When the search panel is shown.
	/// </summary>
	public enum ShowSearchPanelMode
	{
		Default,
		Always,
		Never
	}

	/// <summary>
	/// Base of the views of a grid control.
	/// </summary>
	public class GridViewBase : DataViewBase
	{
		public GridControl Grid => this.DataControl as GridControl;

		public bool AllowGrouping { get; set; } = true;

		public GridViewHitInfoBase CalcHitInfo(DependencyObject d)
		{
			return null;
		}

		public GridViewHitInfoBase CalcHitInfo(Point hitTestPoint)
		{
			return null;
		}
	}

	/// <summary>
	/// The table view of a grid.
	/// </summary>
	public class TableView : GridViewBase
	{
		public bool AutoWidth { get; set; }

		public bool ShowIndicator { get; set; } = true;

		public bool PrintSelectedRowsOnly { get; set; }

		public new TableViewHitInfo CalcHitInfo(DependencyObject d)
		{
			return null;
		}

		public new TableViewHitInfo CalcHitInfo(Point hitTestPoint)
		{
			return null;
		}

		public void BestFitColumns()
		{
		}
	}

	/// <summary>
	/// The card view of a grid.
	/// </summary>
	public class CardView : GridViewBase
	{
		public double SeparatorThickness { get; set; }

		public new CardViewHitInfo CalcHitInfo(DependencyObject d)
		{
			return null;
		}

		public new CardViewHitInfo CalcHitInfo(Point hitTestPoint)
		{
			return null;
		}
	}

	/// <summary>
	/// The tree list view of a grid or tree list control.
	/// </summary>
	public class TreeListView : DataViewBase
	{
		public static readonly DependencyProperty KeyFieldNameProperty =
			DependencyProperty.Register("KeyFieldName", typeof(string), typeof(TreeListView), new FrameworkPropertyMetadata(string.Empty));

		public string KeyFieldName
		{
			get { return (string)this.GetValue(KeyFieldNameProperty); }
			set { this.SetValue(KeyFieldNameProperty, value); }
		}

		public bool AutoWidth { get; set; }

		public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();

		public TreeListView Tree => this;

		public bool ShowIndicator { get; set; } = true;

		public event TreeListNodeFilterEventHandler CustomNodeFilter;

		public event TreeListNodeEventHandler NodeExpanded;

		public event TreeListNodeEventHandler NodeCollapsed;

		public event TreeListCustomColumnSortEventHandler CustomColumnSort;

		public event TreeListSelectionChangedEventHandler SelectionChanged;

		public TreeListNode GetNodeByRowHandle(int rowHandle)
		{
			return null;
		}

		public TreeListNode GetNodeByContent(object content)
		{
			return null;
		}

		public void ExpandNode(int rowHandle)
		{
		}

		public void CollapseNode(int rowHandle)
		{
		}

		public void ExpandAllNodes()
		{
		}

		public void CollapseAllNodes()
		{
		}

		public void BestFitColumns()
		{
		}

		public TreeListViewHitInfo CalcHitInfo(DependencyObject d)
		{
			return null;
		}

		public TreeListViewHitInfo CalcHitInfo(Point hitTestPoint)
		{
			return null;
		}
	}

	#endregion

	#region Nodes and rows

	/// <summary>
	/// A node of a tree list view.
	/// </summary>
	public class TreeListNode
	{
		public TreeListNode()
		{
		}

		public TreeListNode(object content)
		{
			this.Content = content;
		}

		public object Content { get; set; }

		public TreeListNode ParentNode { get; set; }

		public TreeListNodeCollection Nodes { get; } = new TreeListNodeCollection();

		public bool IsExpanded { get; set; }

		public bool HasChildren => this.Nodes.Count > 0;

		public int RowHandle { get; set; }

		public int Level { get; set; }

		public bool IsVisible { get; set; } = true;

		public bool? IsChecked { get; set; }

		public TreeListView TreeListView { get; set; }

		public void ExpandAll()
		{
		}

		public void CollapseAll()
		{
		}
	}

	/// <summary>
	/// The child nodes of a tree list node or view.
	/// </summary>
	public class TreeListNodeCollection : Collection<TreeListNode>
	{
	}

	/// <summary>
	/// The handle of a row, as a row's data holds it.
	/// </summary>
	public class RowHandle
	{
		public RowHandle(int value)
		{
			this.Value = value;
		}

		public int Value { get; }
	}

	/// <summary>
	/// The data of a row as the row's visual tree sees it.
	/// </summary>
	public class RowData : DependencyObject
	{
		public object Row { get; set; }

		public RowHandle RowHandle { get; set; }

		public bool IsSelected { get; set; }

		public bool IsFocused { get; set; }

		public DataViewBase View { get; set; }
	}

	#endregion

	#region Master-detail

	/// <summary>
	/// The element that shows the detail content of a master row.
	/// </summary>
	public class DetailContentControl : ContentControl
	{
	}

	/// <summary>
	/// The element that shows the header of a detail.
	/// </summary>
	public class DetailHeaderControl : ContentControl
	{
	}

	#endregion

	#region Hit tests

	/// <summary>
	/// Base of the hit-test results of a grid view.
	/// </summary>
	public abstract class GridViewHitInfoBase
	{
		public int RowHandle { get; set; }

		public ColumnBase Column { get; set; }

		public bool InRow { get; set; }

		public bool InRowCell { get; set; }

		public abstract void Accept(TableViewHitTestVisitorBase visitor);
	}

	/// <summary>
	/// What a point of a table view is on.
	/// </summary>
	public enum TableViewHitTest
	{
		None,
		DataArea,
		Row,
		RowCell,
		ColumnHeader,
		GroupPanel	}

	/// <summary>
	/// What a point of a card view is on.
	/// </summary>
	public enum CardViewHitTest
	{
		None,
		DataArea,
		Card,
		CardField,
		CardsSeparator,
		CardAreaBelowRows,
		ColumnHeader,
		ColumnValue,
		GroupPanel
	}

	/// <summary>
	/// What a point of a tree list view is on.
	/// </summary>
	public enum TreeListViewHitTest
	{
		None,
		DataArea,
		Row,
		RowCell,
		ColumnHeader	}

	/// <summary>
	/// The hit-test result of a table view.
	/// </summary>
	public class TableViewHitInfo : GridViewHitInfoBase
	{
		public TableViewHitTest HitTest { get; set; }

		public override void Accept(TableViewHitTestVisitorBase visitor)
		{
		}
	}

	/// <summary>
	/// The hit-test result of a card view.
	/// </summary>
	public class CardViewHitInfo : GridViewHitInfoBase
	{
		public CardViewHitTest HitTest { get; set; }

		public override void Accept(TableViewHitTestVisitorBase visitor)
		{
		}

		public void Accept(CardViewHitTestVisitorBase visitor)
		{
		}
	}

	/// <summary>
	/// The hit-test result of a tree list view.
	/// </summary>
	public class TreeListViewHitInfo
	{
		public TreeListViewHitTest HitTest { get; set; }

		public int RowHandle { get; set; }

		public bool InRow { get; set; }

		public bool InRowCell { get; set; }

		public ColumnBase Column { get; set; }
	}

	/// <summary>
	/// Base of a visitor of table view hit-test results.
	/// </summary>
	public abstract class TableViewHitTestVisitorBase
	{
		public virtual bool CanContinue => true;

		public virtual void VisitDataArea()
		{
		}
	}

	/// <summary>
	/// Base of a visitor of card view hit-test results.
	/// </summary>
	public abstract class CardViewHitTestVisitorBase
	{
		public virtual bool CanContinue => true;

		protected DependencyObject HitElement { get; set; }

		protected void StopHitTesting()
		{
		}

		public virtual void VisitCardHeaderButton(int rowHandle)
		{
		}

		public virtual void VisitGroupRow(int rowHandle)
		{
		}

		public virtual void VisitDataArea()
		{
		}

		public virtual void VisitCard(int rowHandle)
		{
		}

		public virtual void VisitCardHeader(int rowHandle)
		{
		}
	}

	#endregion

	#region Drag and drop

	/// <summary>
	/// Where dropped rows go.
	/// </summary>
	public enum DropTargetType
	{
		None,
		InsertRowsIntoGroup,
		InsertRowsIntoNode,
		DataArea
	}

	/// <summary>
	/// Where the drop indicator of a table view is drawn.
	/// </summary>
	public enum TableDragIndicatorPosition
	{
		None,
		Top,
		Bottom,
		InRow
	}

	/// <summary>
	/// Base of the drag-and-drop managers of the data controls.
	/// </summary>
	public abstract class DragDropManagerBase : FrameworkElement
	{
		public bool AllowDrag { get; set; } = true;

		public bool AllowDrop { get; set; } = true;

		public DataViewBase View { get; set; }

		public DataControlBase DataControl => this.View?.DataControl;

		public GridControl GridControl => this.DataControl as GridControl;

		public DropTargetType DropTargetType { get; private set; }

		public IList DraggingRows { get; protected set; } = new ArrayList();

		public DragDropViewInfo ViewInfo { get; } = new DragDropViewInfo();

		protected UIElement HitElement { get; set; }

		protected GridViewHitInfoBase MouseDownHitInfo { get; set; }

		protected virtual void OnAttached()
		{
		}

		protected virtual void PerformDropToViewCore(DragDropManagerBase sourceManager)
		{
		}

		protected virtual void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
		{
		}

		protected virtual StartDragEventArgs RaiseStartDragEvent(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
		{
			return new StartDragEventArgs();
		}

		protected virtual TableDragIndicatorPosition GetDragIndicatorPositionForRowElement(FrameworkElement rowElement)
		{
			return TableDragIndicatorPosition.None;
		}

		protected virtual GridViewHitInfoBase GetHitInfo(DependencyObject element)
		{
			return null;
		}

		protected virtual GridViewHitInfoBase GetHitInfo(DevExpress.Xpf.Core.IndependentMouseEventArgs e)
		{
			return null;
		}

		protected UIElement GetVisibleHitTestElement(Point pt)
		{
			return null;
		}

		protected virtual DropTargetType GetDropTargetTypeByHitElement(UIElement hitElement)
		{
			return DropTargetType.None;
		}

		protected virtual FrameworkElement GetRowElement(UIElement hitElement)
		{
			return null;
		}

		protected bool BanDrop(int rowHandle, GridViewHitInfoBase hitInfo, DragDropManagerBase sourceManager)
		{
			return false;
		}

		protected bool BanDrop(int rowHandle, GridViewHitInfoBase hitInfo, DragDropManagerBase sourceManager, DropTargetType dropTargetType)
		{
			return false;
		}

		protected void ClearDragInfo(DragDropManagerBase sourceManager)
		{
			sourceManager.SetDropTargetType(DropTargetType.None);
		}

		public void SetDropTargetType(DropTargetType dropTargetType)
		{
			this.DropTargetType = dropTargetType;
		}

		public void ShowDropMarker(FrameworkElement element, TableDragIndicatorPosition position)
		{
		}

		public void RemoveObject(object obj)
		{
		}
	}

	/// <summary>
	/// What a drag-and-drop manager knows about the current drop.
	/// </summary>
	public class DragDropViewInfo
	{
		public object DropTargetRow { get; set; }
	}

	/// <summary>
	/// Arguments of a StartDrag event.
	/// </summary>
	public class StartDragEventArgs : RoutedEventArgs
	{
		public bool CanDrag { get; set; } = true;

		public IList DraggedRows { get; set; } = new ArrayList();

		public DataViewBase SourceView { get; set; }
	}

	/// <summary>
	/// Arguments of a DragOver event.
	/// </summary>
	public class DragOverEventArgs : RoutedEventArgs
	{
		public IList DraggedRows { get; set; } = new ArrayList();

		public object TargetRow { get; set; }

		public int TargetRowHandle { get; set; }

		public DropTargetType DropTargetType { get; set; }

		public DragDropEffects Effects { get; set; }

		public bool AllowDrop { get; set; }

		public DataViewBase SourceView { get; set; }
	}

	/// <summary>
	/// Arguments of a Drop event.
	/// </summary>
	public class DropEventArgs : RoutedEventArgs
	{
		public IList DraggedRows { get; set; } = new ArrayList();

		public object TargetRow { get; set; }

		public int TargetRowHandle { get; set; }

		public DropTargetType DropTargetType { get; set; }

		public DataViewBase SourceView { get; set; }
	}

	#endregion

	#region Events

	/// <summary>
	/// Arguments of a SelectedItemChanged event.
	/// </summary>
	public class SelectedItemChangedEventArgs : RoutedEventArgs
	{
		public object OldItem { get; set; }

		public object NewItem { get; set; }
	}

	/// <summary>
	/// Handles a SelectedItemChanged event.
	/// </summary>
	public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);

	/// <summary>
	/// Arguments of a CurrentItemChanged event.
	/// </summary>
	public class CurrentItemChangedEventArgs : RoutedEventArgs
	{
		public object OldItem { get; set; }

		public object NewItem { get; set; }
	}

	/// <summary>
	/// Handles a CurrentItemChanged event.
	/// </summary>
	public delegate void CurrentItemChangedEventHandler(object sender, CurrentItemChangedEventArgs e);

	/// <summary>
	/// Arguments of an ItemsSourceChanged event.
	/// </summary>
	public class ItemsSourceChangedEventArgs : RoutedEventArgs
	{
		public object NewItemsSource { get; set; }
	}

	/// <summary>
	/// Handles an ItemsSourceChanged event.
	/// </summary>
	public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);

	/// <summary>
	/// Arguments of a grid's SelectionChanged event.
	/// </summary>
	public class GridSelectionChangedEventArgs : RoutedEventArgs
	{
		public System.ComponentModel.CollectionChangeAction Action { get; set; }
	}

	/// <summary>
	/// Handles a grid's SelectionChanged event.
	/// </summary>
	public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

	/// <summary>
	/// Arguments of a tree list's SelectionChanged event.
	/// </summary>
	public class TreeListSelectionChangedEventArgs : RoutedEventArgs
	{
		public System.ComponentModel.CollectionChangeAction Action { get; set; }

		public TreeListNode Node { get; set; }
	}

	/// <summary>
	/// Handles a tree list's SelectionChanged event.
	/// </summary>
	public delegate void TreeListSelectionChangedEventHandler(object sender, TreeListSelectionChangedEventArgs e);

	/// <summary>
	/// Arguments of a RowDoubleClick event.
	/// </summary>
	public class RowDoubleClickEventArgs : RoutedEventArgs
	{
		public int RowHandle => this.HitInfo?.RowHandle ?? GridControl.InvalidRowHandle;

		public GridViewHitInfoBase HitInfo { get; set; }

		public MouseButton ChangedButton { get; set; }
	}

	/// <summary>
	/// Handles a RowDoubleClick event.
	/// </summary>
	public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);

	/// <summary>
	/// Arguments of a CustomColumnSort event.
	/// </summary>
	public class CustomColumnSortEventArgs : EventArgs
	{
		public GridColumn Column { get; set; }

		public object Value1 { get; set; }

		public object Value2 { get; set; }

		public int ListSourceRowIndex1 { get; set; }

		public int ListSourceRowIndex2 { get; set; }

		public ColumnSortOrder SortOrder { get; set; }

		public int Result { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Handles a CustomColumnSort event.
	/// </summary>
	public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

	/// <summary>
	/// Arguments of a tree list's CustomColumnSort event.
	/// </summary>
	public class TreeListCustomColumnSortEventArgs : EventArgs
	{
		public ColumnBase Column { get; set; }

		public object Value1 { get; set; }

		public object Value2 { get; set; }

		public TreeListNode Node1 { get; set; }

		public TreeListNode Node2 { get; set; }

		public ColumnSortOrder SortOrder { get; set; }

		public int Result { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Handles a tree list's CustomColumnSort event.
	/// </summary>
	public delegate void TreeListCustomColumnSortEventHandler(object sender, TreeListCustomColumnSortEventArgs e);

	/// <summary>
	/// Arguments of the custom display text events of a grid.
	/// </summary>
	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public ColumnBase Column { get; set; }

		public object Value { get; set; }

		public string DisplayText { get; set; }

		public int RowHandle { get; set; }
	}

	/// <summary>
	/// Arguments of a CustomGroupDisplayText event.
	/// </summary>
	public class CustomGroupDisplayTextEventArgs : CustomColumnDisplayTextEventArgs
	{
		public object Row { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Handles a CustomGroupDisplayText event.
	/// </summary>
	public delegate void CustomGroupDisplayTextEventHandler(object sender, CustomGroupDisplayTextEventArgs e);

	/// <summary>
	/// Handles a CustomColumnGroup event.
	/// </summary>
	public delegate void CustomColumnGroupEventHandler(object sender, CustomColumnSortEventArgs e);

	/// <summary>
	/// Arguments of a CustomRowFilter event.
	/// </summary>
	public class RowFilterEventArgs : EventArgs
	{
		public GridControl Source { get; set; }

		public int ListSourceRowIndex { get; set; }

		public bool Visible { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Handles a CustomRowFilter event.
	/// </summary>
	public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);

	/// <summary>
	/// Arguments of a tree list's CustomNodeFilter event.
	/// </summary>
	public class TreeListNodeFilterEventArgs : EventArgs
	{
		public TreeListNode Node { get; set; }

		public bool Visible { get; set; }

		public bool Handled { get; set; }
	}

	/// <summary>
	/// Handles a tree list's CustomNodeFilter event.
	/// </summary>
	public delegate void TreeListNodeFilterEventHandler(object sender, TreeListNodeFilterEventArgs e);

	/// <summary>
	/// Arguments of the node events of a tree list.
	/// </summary>
	public class TreeListNodeEventArgs : RoutedEventArgs
	{
		public TreeListNode Node { get; set; }

		public object Row { get; set; }
	}

	/// <summary>
	/// Handles the node events of a tree list.
	/// </summary>
	public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);

	/// <summary>
	/// Arguments of a ShowGridMenu event.
	/// </summary>
	public class GridMenuEventArgs : RoutedEventArgs
	{
	}

	/// <summary>
	/// Handles a ShowGridMenu event.
	/// </summary>
	public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

	#endregion

	#region Layout

	/// <summary>
	/// Placeholder of a saved grid layout.
	/// </summary>
	public static class GridLayout
	{
		public static void Deserialize(DataControlBase control, System.IO.Stream stream)
		{
		}
	}

	#endregion
}

namespace DevExpress.Xpf.Grid.TreeList
{
	/// <summary>
	/// Placeholder of the tree list namespace the product imports.
	/// </summary>
	public static class TreeListNamespace
	{
	}
}

namespace DevExpress.Xpf.Grid.DragDrop
{
	/// <summary>
	/// The drag-and-drop manager of a grid's table or card view.
	/// </summary>
	public class GridDragDropManager : DragDropManagerBase
	{
		public event GridStartDragEventHandler StartDrag;

		public event GridDragOverEventHandler DragOver;

		public event GridDropEventHandler Drop;

		public GridControl GridControl => this.DataControl as GridControl;
	}

	/// <summary>
	/// The drag-and-drop manager of a tree list view.
	/// </summary>
	public class TreeListDragDropManager : DragDropManagerBase
	{
		public event TreeListDragOverEventHandler DragOver;
	}

	/// <summary>
	/// Arguments of a grid's StartDrag event.
	/// </summary>
	public class GridStartDragEventArgs : StartDragEventArgs
	{
		public TableViewHitInfo HitInfo { get; set; }

		public GridControl GridControl { get; set; }
	}

	/// <summary>
	/// Handles a grid's StartDrag event.
	/// </summary>
	public delegate void GridStartDragEventHandler(object sender, GridStartDragEventArgs e);

	/// <summary>
	/// Arguments of a grid's DragOver event.
	/// </summary>
	public class GridDragOverEventArgs : DragOverEventArgs
	{
		public GridControl GridControl { get; set; }
	}

	/// <summary>
	/// Handles a grid's DragOver event.
	/// </summary>
	public delegate void GridDragOverEventHandler(object sender, GridDragOverEventArgs e);

	/// <summary>
	/// Arguments of a grid's Drop event.
	/// </summary>
	public class GridDropEventArgs : DropEventArgs
	{
		public DragDropManagerBase Manager { get; set; }

		public GridControl GridControl { get; set; }
	}

	/// <summary>
	/// Handles a grid's Drop event.
	/// </summary>
	public delegate void GridDropEventHandler(object sender, GridDropEventArgs e);

	/// <summary>
	/// Arguments of a tree list's DragOver event.
	/// </summary>
	public class TreeListDragOverEventArgs : DragOverEventArgs
	{
		public TreeListNode TargetNode { get; set; }
	}

	/// <summary>
	/// Handles a tree list's DragOver event.
	/// </summary>
	public delegate void TreeListDragOverEventHandler(object sender, TreeListDragOverEventArgs e);
}
