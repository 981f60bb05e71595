/*
 * Registers a localized display name and a gray icon, both taken from resource classes, for each
 * of the And, Or and Xor operators, so that user interface code can look up how each conditional
 * operator is to be shown.
 */
using Jam.ResourceUtils;
using Jam.Utils;

namespace Cysaren.ServerSentinel.GUI.Editors.Conditions {
	public class ConditionalOperatorResourceMapping : ResourceMapping<ConditionalOperator> {
		#region Constructors (1)

		public ConditionalOperatorResourceMapping()
		{
			this.Member(ConditionalOperator.And,
										config => {
											config.DisplayName = ConditionalOperatorResources.And;
											config.AddIcon(ConditionalOperatorIcons.AndGray);
										});

			this.Member(ConditionalOperator.Or,
										config => {
											config.DisplayName = ConditionalOperatorResources.Or;
											config.AddIcon(ConditionalOperatorIcons.OrGray);
										});

			this.Member(ConditionalOperator.Xor,
										config => {
											config.DisplayName = ConditionalOperatorResources.Xor;
											config.AddIcon(ConditionalOperatorIcons.XorGray);
										});
		}

		#endregion Constructors
	}
}
