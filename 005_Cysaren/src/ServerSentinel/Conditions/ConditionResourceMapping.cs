/*
 * Attaches a localized display name and description to three Condition properties,
 * MatchedConsecutively, Name and ConditionMatched, each selected by a lambda and configured by a
 * callback.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Conditions
{
	public class ConditionResourceMapping :
	ResourceMapping<Condition>
	{
		public ConditionResourceMapping() {
			// Pairs bind by suffix: none for MatchedConsecutively, 1 for Name, 2 for
			// ConditionMatched; each callback names its own pair.
			Member((pCondition) => (object)pCondition.MatchedConsecutively, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionResources.losDisplayName;
					pConfigurator.Description=ConditionResources.losDescription;
				});
			Member((pCondition) => (object)pCondition.Name, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionResources.losDisplayName1;
					pConfigurator.Description=ConditionResources.losDescription1;
				});
			Member((pCondition) => (object)pCondition.ConditionMatched, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionResources.losDisplayName2;
					pConfigurator.Description=ConditionResources.losDescription2;
				});
		}
	}
}
