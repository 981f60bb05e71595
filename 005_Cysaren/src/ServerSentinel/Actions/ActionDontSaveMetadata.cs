/*
 * Metadata wrapper for an ActionDontSave action, handing it unchanged to the generic base.
 */
namespace Cysaren.ServerSentinel.Actions
{
    public class ActionDontSaveMetadata
      :
      ActionMetadata<ActionDontSave>
    {
        public ActionDontSaveMetadata(ActionDontSave pAction)
          :
          base(pAction)
        {
        }
    }
}
