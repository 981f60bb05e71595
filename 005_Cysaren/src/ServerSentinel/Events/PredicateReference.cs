/*
 * Delegate reference for filter predicates, passing the weak-reference choice straight to
 * DelegateReference.
 */
using System;

namespace Cysaren.ServerSentinel.Events
{
	public class PredicateReference<TEventArgs> : DelegateReference<Predicate<TEventArgs>>
	{
		public PredicateReference(Predicate<TEventArgs> pPredicate, bool pUseWeakReference) : 
			base(pPredicate,pUseWeakReference)
		{
		}
	}
}
