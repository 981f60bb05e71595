using System;

namespace Cysaren.ServerSentinel.Events
{
	/// <summary>
	/// Typed form of DelegateReference for the Action that receives one event's arguments.
	/// </summary>
	public class ActionReference<TEventArgs> : DelegateReference<Action<TEventArgs>>
	{
		public ActionReference(Action<TEventArgs> pAction, bool pUseWeakReference) :
			base(pAction, pUseWeakReference)
		{
		}
	}
}
