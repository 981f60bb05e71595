/*
 * Adds typed change hooks: a property picked by expression gets an action that takes a value of
 * that property's type.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using Jam.Validation;

namespace Cysaren.ServerSentinel.Metadata
{
    public interface IClassMetadata<TClass> : IClassMetadata
    {
        void OnPropertyChanged<TProperty>(Expression<Func<TClass, TProperty>> pPropertySelector, Action<TProperty> pAction);
    }
}
