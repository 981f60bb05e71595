/*
 * Binds localized resource strings and icons to the restore point action type and to its
 * RestorePointName member. Each one gets the display name and description shown for it.
 */
namespace Cysaren.ServerSentinel.Actions
{
	public class ActionCreateRestorePointResourceMapping: Jam.ResourceUtils.ResourceMapping<ActionCreateRestorePoint>
	{
		public ActionCreateRestorePointResourceMapping(): base()
		{
			DisplayName = ActionCreateRestorePointResources.Type_DisplayName;
			Description = ActionCreateRestorePointResources.Type_Description;
			// Three icon sizes, 16, 32 and 48 pixels, are registered in turn from the same
			// resource class.
			AddIcon(ActionCreateRestorePointResources.Type_Icon_16x);
			AddIcon(ActionCreateRestorePointResources.Type_Icon_32x);
			AddIcon(ActionCreateRestorePointResources.Type_Icon_48x);
			
			Member(x => x.RestorePointName, conf =>
			{
				conf.DisplayName = ActionCreateRestorePointResources.Property_RestorePointName_DisplayName;
				conf.Description = ActionCreateRestorePointResources.Property_RestorePointName_Description;
			});
			
		}
	}
}
