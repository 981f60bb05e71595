/*
 * Maps each of the five SizeUnit members to a localized display name from SizeUnitResources. The
 * constructor registers these names with the ResourceMapping base class through Member calls.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel.GUI.UserControls;

namespace Cysaren.ServerSentinel.GUI.Controls.Condition
{
    public class SizeUnitResourceMapping : ResourceMapping<SizeUnit>
    {
        public SizeUnitResourceMapping()
        {
            Member(SizeUnit.Byte, x => x.DisplayName = SizeUnitResources.Byte_DisplayName);
            Member(SizeUnit.KB, x => x.DisplayName = SizeUnitResources.KB_DisplayName);
            Member(SizeUnit.MB, x => x.DisplayName = SizeUnitResources.MB_DisplayName);
            Member(SizeUnit.GB, x => x.DisplayName = SizeUnitResources.GB_DisplayName);
            Member(SizeUnit.TB, x => x.DisplayName = SizeUnitResources.TB_DisplayName);
        }
    }
}
