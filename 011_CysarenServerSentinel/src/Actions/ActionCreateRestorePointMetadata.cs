/*
 * Declares the editing layout for the restore point action. A single settings group holds the
 * RestorePointName property, which gets template-enabled text settings and a validator that raises
 * an Error when the name is null or empty.
 */
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionCreateRestorePointMetadata: ActionWmiMetadata<ActionCreateRestorePoint>
	{
		public ActionCreateRestorePointMetadata(ActionCreateRestorePoint pAction): base(pAction)
		{
			Group(ActionCreateRestorePointResources.Group_RestorePointSettings, exp =>
				{
					exp.Property(y => y.RestorePointName, export =>
						{
							export.AdditionalSettings = new TextSettings()
								{
									UseTemplateEngine = true
								};
							export.AddValidation(Jam.Validation.Validators.StringIsNotNullOrEmptyValidator, ActionCreateRestorePointResources.Validation_RestorePointName_NotEmpty, Jam.Observables.ValidationSeverity.Error);
                        });
				});
		}
	}
}
