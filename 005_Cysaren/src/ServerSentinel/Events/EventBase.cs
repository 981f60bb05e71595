using System.Collections.Generic;
using System.Linq;

namespace Cysaren.ServerSentinel.Events
{
	/// <summary>
	/// Keeps the subscriptions of an event. Subscriptions whose subscriber has been collected are
	/// removed when the event is published.
	/// </summary>
	public abstract class EventBase
	{
		private readonly List<IEventSubscription> m_Subscriptions = new List<IEventSubscription>();

		protected ICollection<IEventSubscription> Subscriptions
		{
			get { return m_Subscriptions; }
		}

		protected virtual SubscriptionToken InternalSubscribe(IEventSubscription pSubscription)
		{
			lock (m_Subscriptions)
			{
				m_Subscriptions.Add(pSubscription);
			}
			return pSubscription.SubscriptionToken;
		}

		/// <summary>
		/// The execute strategies of all live subscriptions; dead ones are removed.
		/// </summary>
		protected List<TExecuteStrategy> PruneAndReturnStrategies<TExecuteStrategy>() where TExecuteStrategy : class
		{
			var lStrategies = new List<TExecuteStrategy>();
			lock (m_Subscriptions)
			{
				for (int i = m_Subscriptions.Count - 1; i >= 0; i--)
				{
					var lSubscription = m_Subscriptions[i] as IEventSubscription<TExecuteStrategy>;
					var lStrategy = lSubscription?.GetExecuteStrategy();
					if (lStrategy == null)
						m_Subscriptions.RemoveAt(i);
					else
						lStrategies.Insert(0, lStrategy);
				}
			}
			return lStrategies;
		}

		public virtual void Unsubscribe(SubscriptionToken pToken)
		{
			lock (m_Subscriptions)
			{
				var lSubscription = m_Subscriptions.FirstOrDefault(s => s.SubscriptionToken.Equals(pToken));
				if (lSubscription != null)
					m_Subscriptions.Remove(lSubscription);
			}
		}

		public virtual bool Contains(SubscriptionToken pToken)
		{
			lock (m_Subscriptions)
			{
				return m_Subscriptions.Any(s => s.SubscriptionToken.Equals(pToken));
			}
		}
	}
}
