/*
 * Sets the localized display name, description and 16, 32 and 48 pixel icons of ActionSignalLight,
 * plus the display name and description of its Device and SetStatus members. All values come from
 * ActionSignalLightResources and are read once, when the constructor runs, in the culture current
 * at that moment.
 */
using System.Linq.Expressions;
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions {
	public class ActionSignalLightResourceMapping : ResourceMapping<ActionSignalLight>
	{
		public ActionSignalLightResourceMapping() {
			DisplayName = ActionSignalLightResources.Type_DisplayName;
			Description = ActionSignalLightResources.Type_Description;
			AddIcon(ActionSignalLightResources.Type_Icon_16x);
			AddIcon(ActionSignalLightResources.Type_Icon_32x);
			AddIcon(ActionSignalLightResources.Type_Icon_48x);

			// Each member is chosen by a property expression, and the lambda fills in that
			// member's display text.
			Member(x => x.Device, value => {
				value.DisplayName = ActionSignalLightResources.Property_Device_DisplayName;
				value.Description = ActionSignalLightResources.Property_Device_Description;
			});
			Member(x => x.SetStatus, value => {
				value.DisplayName = ActionSignalLightResources.Property_SetStatus_DisplayName;
				value.Description = ActionSignalLightResources.Property_SetStatus_Description;
			});
		}
	}
}
