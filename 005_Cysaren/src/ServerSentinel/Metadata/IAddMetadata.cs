/*
 * Builds metadata for TClass. Group names a section and passes the same kind of builder to a
 * callback that fills it. Property picks a member by expression and takes an optional callback to
 * configure its metadata; the callback may be null.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Jam.Observables;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IAddMetadata<TClass>
    {
        void Group(string pGroupName, Action<IAddMetadata<TClass>> pContent);
        void Property<TProperty>(Expression<Func<TClass, TProperty>> pPropertySelector, Action<IPropertyMetadata<TClass, TProperty>> pPropertyMetadata = null);
    }
}
