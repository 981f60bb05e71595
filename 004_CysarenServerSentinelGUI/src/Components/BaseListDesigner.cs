/*
 * A Windows Forms design-time designer that hides a fixed list of list-view properties from the
 * Properties window. It does this by removing their names from the property dictionary before
 * passing the rest to the base ControlDesigner. A name that is not in the dictionary is simply
 * ignored, because IDictionary.Remove does not throw for a missing key, so the list can name
 * properties the control lacks. Only design-time browsing is affected; the properties still exist
 * on the control at runtime.
 */
using System.Collections;
using System.Windows.Forms.Design;

namespace Cysaren.ServerSentinel.GUI.Components
{
    public class BaseListDesigner : ControlDesigner
    {
		/// <summary>
		/// The design environment calls this while it builds the component's property set. Each
		/// string must match a property name exactly, because Remove matches on the key.
		/// </summary>
		protected override void PreFilterProperties(IDictionary pProperties)
		{
			pProperties.Remove("AllowColumnReorder");
			pProperties.Remove("ShowCommandMenuOnRightClick");
			pProperties.Remove("ShowGroups");
			pProperties.Remove("UseHotItem");
			pProperties.Remove("SortGroupItemsByPrimaryColumn");
			pProperties.Remove("View");
			pProperties.Remove("UseFiltering");
			pProperties.Remove("ShowImagesOnSubItems");
			pProperties.Remove("ShowItemCountOnGroups");
			pProperties.Remove("OverlayImage");
			pProperties.Remove("OwnerDraw");
			pProperties.Remove("OverlayText");
			pProperties.Remove("TextColor");
			pProperties.Remove("UseOverlays");
			pProperties.Remove("UseSubItemCheckBoxes");
			pProperties.Remove("HideSelection");
			pProperties.Remove("MultiSelect");
			pProperties.Remove("IsSimpleDropSink");
			pProperties.Remove("ShowHeaderInAllViews");
			pProperties.Remove("AllowDrop");
			pProperties.Remove("AlternateRowBackColor");
			pProperties.Remove("CheckedAspectName");
			pProperties.Remove("Cursor");
			pProperties.Remove("UseCompatibleStateImageBehavior");
			pProperties.Remove("UseAlternatingBackColors");
			pProperties.Remove("ShowItemToolTips");
			pProperties.Remove("UseTranslucentHotItem");
			pProperties.Remove("VirtualMode");
			pProperties.Remove("IsSimpleDragSource");
			pProperties.Remove("SpaceBetweenGroups");
			pProperties.Remove("Sorting");
			pProperties.Remove("SuppressCollectionChanged");
			pProperties.Remove("SuppressSaveFilter");
			pProperties.Remove("FullRowSelect");
			pProperties.Remove("HeaderWordWrap");
			pProperties.Remove("BackColor");
			pProperties.Remove("GroupWithItemCountFormat");
			pProperties.Remove("GroupWithItemCountSingularFormat");
			// The base designer then handles whatever entries are left after the removals.
			base.PreFilterProperties(pProperties);
		}
	}
}
