using System;

namespace Cysaren.ServerSentinel.Events
{
	/// <summary>
	/// An event that subscribers join with an action and an optional filter; Publish calls, in
	/// order of subscription, every subscriber whose filter accepts the arguments.
	/// </summary>
	public class Event<TEventArgs> : EventBase
	{
		/// <summary>
		/// Subscribes the action. Unless pKeepSubscriberReferenceAlive is true, the subscription
		/// does not keep the subscriber alive and ends when it is collected.
		/// </summary>
		public virtual SubscriptionToken Subscribe(Action<TEventArgs> pAction, bool pKeepSubscriberReferenceAlive = false, Predicate<TEventArgs> pFilter = null)
		{
			if (pAction == null) throw new ArgumentNullException(nameof(pAction));

			var lActionReference = new ActionReference<TEventArgs>(pAction, !pKeepSubscriberReferenceAlive);
			var lFilterReference = new PredicateReference<TEventArgs>(pFilter ?? (_ => true), pFilter != null && !pKeepSubscriberReferenceAlive);

			return InternalSubscribe(new EventSubscription<TEventArgs>(lActionReference, lFilterReference));
		}

		public virtual void Publish(TEventArgs pArgs)
		{
			foreach (var lStrategy in PruneAndReturnStrategies<Action<TEventArgs>>())
				lStrategy(pArgs);
		}
	}
}
