/*
 * Describes how the program-execution action is edited and presented. ActionExecuteMetadata sorts
 * its properties into a host group and a process group. It attaches validators and editor
 * settings, and disables the credential field when the host is local. ActionExecuteResourceMapping
 * binds the type and its members to localized names, descriptions and icons taken from
 * ActionExecuteResources.
 */
namespace Cysaren.ServerSentinel.Actions
{
    using Metadata;
    using Net;
	using Utils;

    public class ActionExecuteMetadata : ActionMetadata<ActionExecute>
	{
		public ActionExecuteMetadata(ActionExecute pAction) : base(pAction)
		{
			// All configuration happens in the constructor, so each instance built for an action
			// carries the same groups and rules.
			Group(ActionExecuteResources.Group_HostSettings, i =>
			{
				i.Property(pExecute => pExecute.UncHost, pProperty =>
				{
					pProperty.AdditionalSettings = new HostSettings();
					// Both host checks report at Error severity. Only the empty check passes the
					// resource message explicitly.
					pProperty.AddValidation(Jam.Validation.Validators.StringIsNotNullOrEmptyValidator, ActionExecuteResources.Validation_Host_NotEmpty, Jam.Observables.ValidationSeverity.Error);
					pProperty.AddValidation(Jam.Validation.Validators.HostnameValidator, Jam.Observables.ValidationSeverity.Error);
				});
                i.Property(pExecute => pExecute.Credential, pProperty =>
                    {
                        // Re-evaluated whenever UncHost changes. For a host that
                        // Network.IsLocalHost reports as local, IsEnabled becomes false, so a
                        // credential can be chosen only for a remote host. ExecuteDescription
                        // makes the same local-or-remote decision.
                        OnPropertyChanged(pExecute => pExecute.UncHost, pHost => pProperty.IsEnabled = !Jam.Net.Network.IsLocalHost((string)pHost));
                    });
			});

			Group(ActionExecuteResources.Group_ProcessScriptSettings, i =>
			{
				i.Property(pExecute => pExecute.Filename, pProperty =>
					pProperty.AddValidation(Jam.Validation.Validators.FilePathValidatorWithEmptyCheck, Jam.Observables.ValidationSeverity.Error));
                // Arguments are edited as template text, unlike the other text properties.
                i.Property(pExecute => pExecute.Arguments, pProperty => pProperty.AdditionalSettings = new TextSettings {UseTemplateEngine = true});
                i.Property(pExecute => pExecute.WorkingDirectory, pProperty => pProperty.AddValidation(Jam.Validation.Validators.DirectoryPathValidator, Jam.Observables.ValidationSeverity.Error));
			});
		}
	}

	/// <summary>
	/// LoadUserProfile and WaitForExit are labelled here but placed in neither metadata group.
	/// ExecuteInUIContext receives no mapping at all.
	/// </summary>
	public class ActionExecuteResourceMapping : Jam.ResourceUtils.ResourceMapping<ActionExecute>
	{
		public ActionExecuteResourceMapping()
		{
			DisplayName = ActionExecuteResources.Type_DisplayName;

			// Registers the three icon sizes in ascending order.
			AddIcon(ActionExecuteResources.Type_Icon_16x);
			AddIcon(ActionExecuteResources.Type_Icon_32x);
			AddIcon(ActionExecuteResources.Type_Icon_48x);

			Description = ActionExecuteResources.Type_Description;

			Member(pAction => pAction.Arguments, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_Arguments_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_Arguments_Description;
			});

			Member(pAction => pAction.Credential, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_Credential_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_Credential_Description;
			});

			Member(pAction => pAction.Filename, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_Filename_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_Filename_Description;
			});

			Member(pAction => pAction.LoadUserProfile, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_LoadUserProfile_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_LoadUserProfile_Description;
			});

			Member(pAction => pAction.UncHost, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_UncHost_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_UncHost_Description;
			});

			Member(pAction => pAction.WaitForExit, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_WaitForExit_DisplayName;
			});

			Member(pAction => pAction.WorkingDirectory, pConfigurator =>
			{
				pConfigurator.DisplayName = ActionExecuteResources.Property_WorkingDirectory_DisplayName;

				pConfigurator.Description = ActionExecuteResources.Property_WorkingDirectory_Description;
			});
		}
	}
}
