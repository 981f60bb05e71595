using System;
using System.Reflection;

namespace Cysaren.ServerSentinel.Events
{
	/// <summary>
	/// Holds a delegate either strongly or weakly. A weak reference does not keep the delegate's
	/// target object alive: once the target is collected, <see cref="Delegate"/> returns null and
	/// the subscription is dropped.
	/// </summary>
	public class DelegateReference<TDelegate> : IDelegateReference<TDelegate>
		where TDelegate : class
	{
		private readonly TDelegate m_Delegate;
		private readonly WeakReference m_WeakTarget;
		private readonly MethodInfo m_Method;
		private readonly bool m_IsStatic;

		public DelegateReference(TDelegate pDelegate, bool pUseWeakReference)
		{
			if (pDelegate == null) throw new ArgumentNullException(nameof(pDelegate));

			var lDelegate = pDelegate as Delegate;
			if (lDelegate == null) throw new ArgumentException("TDelegate must be a delegate type.", nameof(pDelegate));

			if (pUseWeakReference)
			{
				m_Method = lDelegate.Method;
				m_IsStatic = lDelegate.Target == null;
				m_WeakTarget = m_IsStatic ? null : new WeakReference(lDelegate.Target);
			}
			else
			{
				m_Delegate = pDelegate;
			}
		}

		public TDelegate Delegate
		{
			get
			{
				if (m_Delegate != null)
					return m_Delegate;

				if (m_IsStatic)
					return System.Delegate.CreateDelegate(typeof(TDelegate), null, m_Method) as TDelegate;

				var lTarget = m_WeakTarget.Target;
				return lTarget == null ? null : System.Delegate.CreateDelegate(typeof(TDelegate), lTarget, m_Method) as TDelegate;
			}
		}
	}
}
