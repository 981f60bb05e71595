/*
 * Supplies the display text and icons for WolAction from WolActionResources. The type gets a name,
 * a description and three icon sizes (16x, 32x, 48x), and the MacAddress and Port members each get
 * a display name and a description.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
	public class WolActionResourceMapping : ResourceMapping<WolAction>
	{
		public WolActionResourceMapping()
		{
			DisplayName = WolActionResources.Type_DisplayName;
			Description = WolActionResources.Type_Description;
			AddIcon(WolActionResources.Type_Icon_16x);
			AddIcon(WolActionResources.Type_Icon_32x);
			AddIcon(WolActionResources.Type_Icon_48x);

			Member(pWolAction => pWolAction.MacAddress, pConfigurator =>
			{
				pConfigurator.DisplayName = WolActionResources.Property_MacAddress_DisplayName;
				pConfigurator.Description = WolActionResources.Property_MacAddress_Description;
			});
			Member(pWolAction => pWolAction.Port, pConfigurator =>
			{
				pConfigurator.DisplayName = WolActionResources.Property_Port_DisplayName;
				pConfigurator.Description = WolActionResources.Property_Port_Description;
			});
		}
	}
}
