/*
 * Registers the ActionDontSave type's display name, description, and 16, 32 and 48 pixel icons
 * with the generic resource mapping base. The values are read from ActionDontSaveResources when an
 * instance is constructed.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;


namespace Cysaren.ServerSentinel.Actions
{
    public class ActionDontSaveResourceMapping
      :
      ResourceMapping<ActionDontSave>
    {
        public ActionDontSaveResourceMapping()
        {
            base.DisplayName = ActionDontSaveResources.Type_DisplayName;
            base.Description = ActionDontSaveResources.Type_Description;
            base.AddIcon(ActionDontSaveResources.Type_Icon_16x);
            base.AddIcon(ActionDontSaveResources.Type_Icon_32x);
            base.AddIcon(ActionDontSaveResources.Type_Icon_48x);
        }
    }
}
