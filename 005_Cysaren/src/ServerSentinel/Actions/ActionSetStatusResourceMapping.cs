/*
 * Registers type-level text and icons for ActionSetStatus, plus the display name and description
 * of its StatusToSet property, all drawn from ActionSetStatusResources.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionSetStatusResourceMapping : ResourceMapping<ActionSetStatus>
	{
		public ActionSetStatusResourceMapping()
		{
			DisplayName = ActionSetStatusResources.Type_DisplayName;
			Description = ActionSetStatusResources.Type_Description;
			// Three icon resources are added, one each for 16, 32 and 48 size variants.
			AddIcon(ActionSetStatusResources.Type_Icon_16x);
			AddIcon(ActionSetStatusResources.Type_Icon_32x);
			AddIcon(ActionSetStatusResources.Type_Icon_48x);

			Member(i => i.StatusToSet, i =>
			{
				i.DisplayName = ActionSetStatusResources.Property_StatusToSet_DisplayName;
				i.Description = ActionSetStatusResources.Property_StatusToSet_Description;
			});
		}
	}
}
