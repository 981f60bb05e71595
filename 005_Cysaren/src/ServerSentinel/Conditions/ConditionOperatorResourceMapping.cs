/*
 * Registers a localized display name for thirteen ConditionOperator values by calling the
 * inherited Member method once per value with a configurator callback. Each callback sets only
 * DisplayName, reading the matching ConditionOperatorResources property, which fetches the text
 * through its shared ResourceManager under the class-wide Culture. When Culture is null,
 * ResourceManager.GetString uses the current UI culture.
 */
using Jam.ResourceUtils;

namespace Cysaren.ServerSentinel.Conditions
{
	public class ConditionOperatorResourceMapping : ResourceMapping<ConditionOperator>
	{
		public ConditionOperatorResourceMapping() {
			// The explicit System.Enum cast hands Member the operator value itself, unlike the
			// property-selector lambdas the other mappings pass to Member.
			Member((System.Enum)ConditionOperator.CHANGED, 
				(pConfigurator) => {
					// The resource text is read only when the callback runs, so a Culture set on
					// ConditionOperatorResources before then changes the name shown.
					pConfigurator.DisplayName=ConditionOperatorResources.CHANGED_DisplayName;
				});
			Member((System.Enum)ConditionOperator.CONTAINS, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.CONTAINS_DisplayName;
				});
			Member((System.Enum)ConditionOperator.EQUAL, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.EQUAL_DisplayName;
				});
			Member((System.Enum)ConditionOperator.GREATER, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.GREATER_DisplayName;
				});
			Member((System.Enum)ConditionOperator.GREATER_EQUAL, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.GREATER_EQUAL_DisplayName;
				});
			Member((System.Enum)ConditionOperator.LESSER, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.LESSER_DisplayName;
				});
			Member((System.Enum)ConditionOperator.LESSER_EQUAL, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.LESSER_EQUAL_DisplayName;
				});
			Member((System.Enum)ConditionOperator.MATCHES_REGEX, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.MATCHES_REGEX_DisplayName;
				});
			Member((System.Enum)ConditionOperator.NOT_CHANGED, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.NOT_CHANGED_DisplayName;
				});
			Member((System.Enum)ConditionOperator.NOT_CONTAINS, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.NOT_CONTAINS_DisplayName;
				});
			Member((System.Enum)ConditionOperator.NOT_EQUAL, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.NOT_EQUAL_DisplayName;
				});
			// Each key is the operator name plus _DisplayName, so adding an operator needs both a
			// Member call here and a matching ConditionOperatorResources property, or the operator
			// gets no display name from this mapping.
			Member((System.Enum)ConditionOperator.OLDER, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.OLDER_DisplayName;
				});
			Member((System.Enum)ConditionOperator.YOUNGER, 
				(pConfigurator) => {
					pConfigurator.DisplayName=ConditionOperatorResources.YOUNGER_DisplayName;
				});
		}
	}
}
