/*
 * Typed property metadata that can also nest further metadata for TClass and attach validators,
 * each with a severity that defaults to Medium.
 */
using System;
using System.Linq.Expressions;
using Jam.Observables;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IPropertyMetadata<TClass> : IPropertyMetadata, IAddMetadata<TClass>
    {
        void AddValidation(IValidator pValidator, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium);
        void AddValidation(IValidator pValidator, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium);
        /// <summary>
        /// Takes a predicate on the raw value as object, plus a message, in place of an IValidator.
        /// </summary>
        void AddValidation(Func<object, bool> pValidationFunc, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium);
    }
}
