// Stand-in for BrightIdeasSoftware.OLVColumn (ObjectListView is not served): the column type the core's
// SentinelListViewColumn derives from. The list views that show such columns (the older WinForms main window,
// 004 InstanceFactoryListView) are not in the build, so nothing more is called.
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// A column of an object list view.
	/// </summary>
	public class OLVColumn : ColumnHeader
	{
	}
}
