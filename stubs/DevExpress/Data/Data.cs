// Plain stand-in for DevExpress data types (DevExpress.Data, DevExpress.Data.TreeList; not served): the
// enums and types the product's WPF files name, enough to compile them.
namespace DevExpress.Data
{
	/// <summary>
	/// The sort order of a column.
	/// </summary>
	public enum ColumnSortOrder
	{
		None,
		Ascending,
		Descending
	}

	/// <summary>
	/// How a column is sorted.
	/// </summary>
	public enum ColumnSortMode
	{
		Default,
		Value,
		DisplayText,
		Custom
	}
}

namespace DevExpress.Data.TreeList
{
	/// <summary>
	/// Placeholder of the tree list data namespace the product imports.
	/// </summary>
	public static class TreeListDataNamespace
	{
	}
}
