using System;
using Cysaren.ServerSentinel.Sensors;
using Jam.Validation;

/// <summary>
/// Checks only that there are four dot-separated parts, not their values.
/// </summary>
internal class IPv4AddressValidator2 : ValidatorBase<string>
{
	public override ValidationResult Validate(String pValue)
	{
		return pValue?.Split('.').Length != 4 ? new ValidationResult(false, ValidatorResources.Message_Text_Value_Not_Empty) : new ValidationResult(true);
	}
}
