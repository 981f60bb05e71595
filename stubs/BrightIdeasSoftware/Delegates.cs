// Stand-in for ObjectListView's delegate types (BrightIdeasSoftware, not served): how a column gets the
// value and the image of a row object.
namespace BrightIdeasSoftware
{
	/// <summary>
	/// Returns the value a column shows for <paramref name="rowObject"/>.
	/// </summary>
	public delegate object AspectGetterDelegate(object rowObject);

	/// <summary>
	/// Returns the image a column shows for <paramref name="rowObject"/>: an Image or Icon, an index or a
	/// key into the list view's SmallImageList, or null for none.
	/// </summary>
	public delegate object ImageGetterDelegate(object rowObject);
}
