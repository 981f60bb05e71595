/*
 * Ties the ActionDontExecute action to a metadata wrapper and to a resource mapping. The mapping
 * reads its display name, description and three icon sizes from the action's strongly typed
 * resource class.
 */
using Jam.ResourceUtils;
using Cysaren.ServerSentinel;
using Cysaren.ServerSentinel.Actions;


namespace Cysaren.ServerSentinel.Actions
{
    public class ActionDontExecuteMetadata
      :
      ActionMetadata<ActionDontExecute>
    {
        #region Constructors

        public ActionDontExecuteMetadata(
          ActionDontExecute pTargetObject
        )
          :
          base(pTargetObject)
        {
        }
        #endregion
    }

    public class ActionDontExecuteResourceMapping
      :
      ResourceMapping<ActionDontExecute>
    {
        /// <summary>
        /// Icons are added smallest first: 16, 32, then 48 pixels. A missing bitmap resource
        /// reaches AddIcon as null rather than failing here.
        /// </summary>
        public ActionDontExecuteResourceMapping()
        {
            base.DisplayName = ActionDontExecuteResources.Type_DisplayName;
            base.Description = ActionDontExecuteResources.Type_Description;
            base.AddIcon(ActionDontExecuteResources.Type_Icon_16x);
            base.AddIcon(ActionDontExecuteResources.Type_Icon_32x);
            base.AddIcon(ActionDontExecuteResources.Type_Icon_48x);
        }
    }
}
