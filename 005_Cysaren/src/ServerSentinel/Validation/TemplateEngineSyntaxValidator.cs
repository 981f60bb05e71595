/*
 * Accepts a string only if it contains at least one ${name} placeholder, where name is one or more
 * letters, digits, hyphens, underscores or colons. Any other string fails with a resource message.
 */
using System.Text.RegularExpressions;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Validation
{
    public class TemplateEngineSyntaxValidator : ValidatorBase<string>
    {
        #region Variables

        /// <summary>
        /// IsMatch searches anywhere in the input, so "a ${x} b" passes while "${}" or "${a b}"
        /// fails. A null value makes IsMatch throw.
        /// </summary>
        private static readonly Regex sRegex = new Regex(@"(.*)(\$\{[A-Za-z0-9\-_:]+\})(.*)");

        #endregion Variables

        #region Methods

        public override ValidationResult Validate(string pValue)
        {
            if (sRegex.IsMatch(pValue))
            {
                return new ValidationResult(true);
            }

            return new ValidationResult(false, ValidatorResources.Message_Wrong_TemplateEngineSyntax);
        }

        #endregion Methods
    }
}
