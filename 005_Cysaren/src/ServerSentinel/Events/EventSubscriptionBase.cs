/*
 * Holds a delegate reference and a per-instance token, leaving subclasses to turn Delegate into a
 * callable strategy.
 */
using System;

namespace Cysaren.ServerSentinel.Events
{
	public abstract class EventSubscriptionBase<TDelegate,TExecuteStrategy> : IEventSubscription<TExecuteStrategy>
	where TDelegate: class
	{
		private readonly IDelegateReference<TDelegate> m_DelegateReference;
		/// <summary>
		/// Reads through the reference on every access, so the result may be null even though the
		/// reference itself never is.
		/// </summary>
		public TDelegate Delegate {
			get {
				return m_DelegateReference.Delegate;
			}
		}
		public SubscriptionToken SubscriptionToken {
			get {
				return m_SubscriptionToken;
			}
		}
		/// <summary>
		/// Each subscription gets its own fresh token at construction.
		/// </summary>
		private readonly SubscriptionToken m_SubscriptionToken=new SubscriptionToken();
		protected EventSubscriptionBase(IDelegateReference<TDelegate> pDelegateReference) {
			if (pDelegateReference==null) {
				throw new ArgumentNullException(global::pg.ihs(120686));
			}
			m_DelegateReference=pDelegateReference;
		}
		public abstract TExecuteStrategy GetExecuteStrategy();
	}
}
