/*
 * Combines validators with OR logic. Each validator in the chain runs in order until one accepts
 * the value, and that result is returned unchanged. If none accepts, every failure message is
 * joined into one bullet list inside a single failed result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Validation
{
    public class OrValidatorChain<TValue> : ValidatorChainBase<TValue>
    {
        #region Properties

        private const string RULE_SEPARATOR = "•";

        #endregion Properties

        #region Methods

        public OrValidatorChain(params IValidator<TValue>[] pValidators)
            : base(pValidators)
        {
        }

        public override ValidationResult Validate(TValue pValue)
        {
            List<ValidationResult> lResults;
            lResults = new List<ValidationResult>();

            foreach (IValidator<TValue> lValidator in Validators)
            {
                ValidationResult lResult;
                lResult = lValidator.Validate(pValue);

                // Stops at the first pass, so later validators are not run.
                if (lResult.IsValid)
                {
                    return lResult;
                }

                lResults.Add(lResult);
            }

            StringBuilder lStringBuilder = new StringBuilder();
            // Each failure becomes "• message" followed by two line breaks, because AppendLine
            // adds one after the appended NewLine. An empty chain reaches here with no results and
            // fails with no message text.
            lResults.ForEach(pResult => lStringBuilder.Append(RULE_SEPARATOR).Append(" ").Append(pResult.Message).AppendLine(System.Environment.NewLine));

            return new ValidationResult(false, lStringBuilder.ToString());
        }

        #endregion Methods
    }
}
