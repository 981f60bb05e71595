/*
 * Builds editing metadata for ActionTCP in two groups: connection settings holding Host and Port,
 * and command settings holding Commands, WaitForInput and Delay. Every validator added here uses
 * Error severity.
 */
using Jam.Observables;
using Jam.Validation;
using Cysaren.ServerSentinel.Metadata;

namespace Cysaren.ServerSentinel.Actions
{
	public class ActionTCPMetadata : ActionMetadata<ActionTCP>
	{
		public ActionTCPMetadata(ActionTCP pAction) : base(pAction)
		{
			Group(ActionTCPResources.Group_ConnectionSettings, i =>
			{
				i.Property(j => j.Host, j =>
				{
					j.AdditionalSettings = new HostSettings();
					// HostSettings supplies editor options, and this validator also covers the
					// empty case.
					j.AddValidation(Validators.HostnameValidatorWithEmptyCheck, ValidationSeverity.Error);
				});
				i.Property(j => j.Port, j =>
				{
					j.AddValidation(Validators.PortValidator, ValidationSeverity.Error);
				});
			});
			Group(ActionTCPResources.Group_TcpCommandSettings, i =>
			{
				i.Property(j => j.Commands, j =>
				{
					j.AdditionalSettings = new TextSettings() { Size = TextSize.Medium };
				});
				i.Property(j => j.WaitForInput);
				i.Property(j => j.Delay, j =>
				{
					// Delay gets 0 as its minimum and null as its maximum.
					j.AddValidation(new MinMaxValidator(0, null), ValidationSeverity.Error);
				});
			});
		}
	}
}
