/*
 * Identifies a subscription by a Guid created per instance, so two tokens compare equal only when
 * they share that Guid.
 */
using System;

namespace Cysaren.ServerSentinel.Events
{
	public class SubscriptionToken: IEquatable<SubscriptionToken>
	{
		public bool Equals(SubscriptionToken pOtherSubscriptionToken)
		{
			if (pOtherSubscriptionToken==null) return false;
			if(ReferenceEquals(this,pOtherSubscriptionToken)) return true;
			return m_Guid.Equals(pOtherSubscriptionToken.m_Guid);
		}
		public override bool Equals(object pOther) {
			if (pOther==null) return false;
			if(ReferenceEquals(this,pOther)) return true;
			// Requiring the exact runtime type keeps a subclass instance from equaling a plain
			// token.
			if (pOther.GetType()!=GetType()) return false;
			return Equals((SubscriptionToken)pOther);
		}
		public override int GetHashCode() {
			return m_Guid.GetHashCode();
		}
		private readonly Guid m_Guid=Guid.NewGuid();
	}
}
