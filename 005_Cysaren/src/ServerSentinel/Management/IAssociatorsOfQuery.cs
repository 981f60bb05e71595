/*
 * Fluent builder for a WMI associators query starting from an object of type T. Each With call and
 * ClassDefsOnly returns a builder, so calls chain, and FirstOrDefault or ToList ends the chain.
 * Until a result class is chosen, results come back as GenericWmiWrapper. WithResultClass switches
 * to the two-parameter builder, whose terminal calls return TResult; that builder has no
 * ClassDefsOnly and no further WithResultClass.
 */
using System.Collections.Generic;

namespace Cysaren.ServerSentinel.Management
{
    public interface IAssociatorsOfQuery<T> where T : WmiWrapperBase
    {
        IAssociatorsOfQuery<T> ClassDefsOnly();
        GenericWmiWrapper FirstOrDefault();
        IList<GenericWmiWrapper> ToList();
        IAssociatorsOfQuery<T> WithAssocClass<TAssoc>();
        IAssociatorsOfQuery<T> WithRequiredAssocQualifier(string pQualifierName);
        IAssociatorsOfQuery<T> WithRequiredQualifier(string pQualifierName);
        IAssociatorsOfQuery<T, TResult> WithResultClass<TResult>() where TResult : WmiWrapperBase;
        IAssociatorsOfQuery<T> WithResultRole(string pRole);
        IAssociatorsOfQuery<T> WithRole(string pRole);
    }

    public interface IAssociatorsOfQuery<T, TResult> where T : WmiWrapperBase where TResult : WmiWrapperBase
    {
        TResult FirstOrDefault();
        IList<TResult> ToList();
        IAssociatorsOfQuery<T, TResult> WithAssocClass<TAssoc>();
        IAssociatorsOfQuery<T, TResult> WithRequiredAssocQualifier(string pQualifierName);
        IAssociatorsOfQuery<T, TResult> WithRequiredQualifier(string pQualifierName);
        IAssociatorsOfQuery<T, TResult> WithResultRole(string pRole);
        IAssociatorsOfQuery<T, TResult> WithRole(string pRole);
    }
}
