/*
 * Checks only whether a value is present. A null value fails with a resource message unless
 * IsNullValid is set, and every non-null value passes, whatever its type or content.
 */
using Jam.Validation;

namespace Cysaren.ServerSentinel.Validation
{
    public class CredentialValidator : IValidator
    {
        #region Properties

        /// <summary>
        /// A bool defaults to false, so null is rejected unless a caller sets this.
        /// </summary>
        public bool IsNullValid { get; set; }

        #endregion Properties

        #region Methods

        public ValidationResult Validate(object pValue)
        {
            if (IsNullValid == false)
            {
                if (pValue == null)
                    return new ValidationResult(false, ValidatorResources.IsNull_Credential);
            }

            return new ValidationResult(true);
        }

        #endregion Methods
    }
}
