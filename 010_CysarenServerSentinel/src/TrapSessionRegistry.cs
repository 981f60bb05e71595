/*
 * Shares one SNMP trap listener per port among many registries: a static map holds one TrapSession
 * per port, and each registry relays that session's trap and error events through its own events.
 * The last Unsubscribe on a port removes and disposes the session.
 */
using System;
using System.Collections.Concurrent;
using Cysaren.ServerSentinel.SNMP.Adapter;

internal class TrapSessionRegistry
{
	private static readonly ConcurrentDictionary<int, TrapSession> s_oDictionary = new ConcurrentDictionary<int, TrapSession>();
	public event EventHandler<SnmpTrapMessage> TrapReceived;
	public event EventHandler<Exception> ErrorOccurred;

	private readonly int port;

	public TrapSessionRegistry(Int32 pPort)
	{
		this.port = pPort;
	}

	public void Subscribe()
	{
		TrapSession listener = s_oDictionary.GetOrAdd(port, n => new TrapSession(n));
		// Locking the session keeps handler changes here from running at the same time as
		// Unsubscribe; Open is called on every Subscribe, not just the first.
		lock (listener)
		{
			listener.TrapReceived += Listener_TrapReceived;
			listener.ErrorOccurred += Listener_ErrorOccurred;
			listener.Open();
		}
	}

	public void Unsubscribe()
	{
		TrapSession oListener;
		if (s_oDictionary.TryGetValue(port, out oListener))
		{
			lock (oListener)
			{
				oListener.TrapReceived -= Listener_TrapReceived;
				oListener.ErrorOccurred -= Listener_ErrorOccurred;
				// Once no handlers remain, the entry is dropped and the session disposed, so a
				// later Subscribe on this port creates a new session.
				if (oListener.HasNoReceiver())
				{
					s_oDictionary.TryRemove(port, out oListener);
					(oListener as IDisposable)?.Dispose();
				}
			}
		}
	}

	private void Listener_ErrorOccurred(Object pSender, Exception pArgs)
	{
		 OnErrorOccurred(pSender, pArgs); 
	}

	private void Listener_TrapReceived(Object pSender, SnmpTrapMessage pArgs)
	{
		OnTrapReceive(pSender, pArgs);
	}

	private void OnTrapReceive(object Sender, SnmpTrapMessage pArgs)
	{
		TrapReceived?.Invoke(Sender, pArgs);
	}

	private void OnErrorOccurred(object Sender, Exception pArgs)
	{
		ErrorOccurred?.Invoke(Sender, pArgs);
	}
}
