/*
 * Accepts input only when IPAddressRange.TryParse can read it as a range; the parsed value is
 * discarded, and a failure puts the rejected text into its message.
 */
using System;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.SNMP.Adapter;
using Jam.Validation;

internal class CidrRangeValidator : Jam.Validation.IPAddressValidator
{
	public override ValidationResult Validate(String pInput)
	{
		return IPAddressRange.TryParse(pInput, out IPAddressRange _)
			? new ValidationResult(true)
			: new ValidationResult(false,
				ValidatorResources.Message_Wrong_CIDR_Notation.FormatString(pInput));
	}
}
