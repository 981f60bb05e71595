/*
 * Gives ConditionRelation's Operator property a localized display name and description, read from
 * the resource keys LogicalOperator.DisplayName and LogicalOperator.Description.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Conditions
{
	public class ConditionRelationResourceMapping :
	ResourceMapping<ConditionRelation>
	{
		public ConditionRelationResourceMapping() {
			Member((pConditionRelation) => (object)pConditionRelation.Operator, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionRelationResources.LogicalOperator_DisplayName;
					pConfigurator.Description=ConditionRelationResources.LogicalOperator_Description;
				});
		}
	}
}
