/*
 * Runs its validators in order and passes as soon as one succeeds, returning that validator's own
 * result. When all of them fail, their messages are joined into one failure message, and each
 * entry starts with a bullet and the TAB resource.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Cysaren.ExtensionMethods;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Sensors
{
    public class OrValidatorChain<TValue> : ValidatorChainBase<TValue>
    {
        private const String Bullet = "•";

        public OrValidatorChain(params IValidator<TValue>[] pValidators) : base(pValidators) { }

        #region Overrides of ValidatorChainBase<TValue>

        public override ValidationResult Validate(TValue pValue)
        {
            ValidationResult result;
            List<ValidationResult> failedValidationsResults = new List<ValidationResult>();
            foreach (IValidator<TValue> validator in Validators)
            {
                result = validator.Validate(pValue);
                if (result.IsValid)
                {
                    return result;
                }
                failedValidationsResults.Add(result);
            }

            StringBuilder sb = new StringBuilder();
            // AppendLine(Environment.NewLine) ends each entry with two line breaks. With no
            // validators, the loop does nothing and the result is a failure with an empty message.
            failedValidationsResults.ForEach(i => sb.Append(Bullet).Append(ValidatorResources.TAB).Append(i.Message).AppendLine(Environment.NewLine));
            return new ValidationResult(false, sb.ToString());
        }

        #endregion
    }
}
