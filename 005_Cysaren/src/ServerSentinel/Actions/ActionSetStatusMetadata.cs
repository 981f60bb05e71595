/*
 * Builds editing metadata for ActionSetStatus, showing only StatusToSet in one group titled by the
 * Group_StatusSettings resource.
 */
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionSetStatusMetadata : ActionMetadata<ActionSetStatus>
	{
		public ActionSetStatusMetadata(ActionSetStatus pTargetObject) : base(pTargetObject)
		{
			Group(ActionSetStatusResources.Group_StatusSettings, i =>
			{
				i.Property(j => j.StatusToSet);
			});
		}
	}
}
