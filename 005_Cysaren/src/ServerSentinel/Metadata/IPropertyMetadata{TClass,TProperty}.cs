using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Jam.Observables;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IPropertyMetadata<TClass, TProperty> : IPropertyMetadata<TClass>
    {
        /// <summary>
        /// Decides from the current value whether child metadata is enabled.
        /// </summary>
        Func<TProperty, bool> AreChildrenEnabledFunc { get; set; }
        /// <summary>
        /// Typed choices hiding the object-typed list of the base interface.
        /// </summary>
        new IEnumerable<IDisplayNameValuePair<TProperty>> ItemsSource { get; set; }

        /// <summary>
        /// pValidationFunc returns false for invalid values; the severity defaults to Medium.
        /// </summary>
        void AddValidation(Func<TProperty, bool> pValidationFunc, string pMessage, ValidationSeverity pValidationSeverity = ValidationSeverity.Medium);

        new TProperty Value { get; set; }

        /// <summary>
        /// pAction receives the value of another property of the edited object now and each time
        /// that property changes (e.g. to enable this property only for some choices there).
        /// </summary>
        void OnPropertyChanged<TOther>(Expression<Func<TClass, TOther>> pPropertySelector, Action<TOther> pAction);
    }
}
