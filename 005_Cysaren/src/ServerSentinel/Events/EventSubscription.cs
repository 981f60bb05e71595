/*
 * Pairs a subscriber action with a filter predicate; GetExecuteStrategy builds a delegate that
 * runs the action only for event args the filter accepts.
 */
using System;

namespace Cysaren.ServerSentinel.Events
{
	public class EventSubscription<TEventArgs> : EventSubscriptionBase<Action<TEventArgs>,Action<TEventArgs>>
	{
		private readonly IDelegateReference<Predicate<TEventArgs>> m_FilterReference;
		/// <summary>
		/// The base constructor null-checks the action reference; this one checks the filter
		/// reference.
		/// </summary>
		public EventSubscription(ActionReference<TEventArgs> pActionReference, PredicateReference<TEventArgs> pFilterReference) : base(pActionReference) {
			if (pFilterReference==null) { 
				throw new ArgumentNullException(global::pg.ihs(120671));
			}
			m_FilterReference=pFilterReference;
		}
		public override Action<TEventArgs> GetExecuteStrategy() {
			// Both delegates are read once up front; if either reference yields null, null is
			// returned and no strategy exists.
			Predicate<TEventArgs> lFilter=m_FilterReference.Delegate;
			if (lFilter==null) {
				return null;
			}
			Action<TEventArgs> lAction=Delegate;
			if (lAction==null) {
				return null;
			}
			return delegate (TEventArgs pArgs) {
				// Null args throw before the filter is called.
				if (pArgs==null) {
					throw new ArgumentNullException(global::pg.ihs(9911));
				}
				if (lFilter(pArgs)) {
					lAction(pArgs);
				}
			};
		}
	}
}
