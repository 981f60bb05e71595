using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.ServiceModel;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.Wcf
{
	/// <summary>
	///     Singleton class registering agents
	/// </summary>
	public class AgentRepository
	{
		/// <summary>
		///     Private ctor
		/// </summary>
		private AgentRepository()
		{
		}

		/// <summary>
		///     Singleton instance
		/// </summary>
		public static AgentRepository Instance => sInstance.Value;

		/// <summary>
		///     Subscribe
		/// </summary>
		public void Subscribe()
		{
		}

		/// <summary>
		///     Unsubscribe
		/// </summary>
		public void UnSubscribe()
		{
		}

		/// <summary>
		///     Register callback
		/// </summary>
		/// <param name="pAgentIpAddress">agent ip</param>
		/// <param name="pProxy">proxy to agent</param>
		public void RegisterCallback(IPAddress pAgentIpAddress, IAgent pProxy)
		{
			// A second registration from the same address replaces the stored proxy and shuts the
			// old one down, so only one live connection per agent address is kept.
			mCallbacks.AddOrUpdate(pAgentIpAddress, pProxy, (address, existing) => CloseAndReplace(existing, pProxy));
		}

		/// <summary>
		///     Closes dispoes comunication object
		/// </summary>
		private static IAgent CloseAndReplace(IAgent pOld, IAgent pNew)
		{
			// Proxies that are not communication objects are just replaced, with nothing to close.
			var communicationObject = pOld as ICommunicationObject;
			try
			{
				// A graceful close can fail on a broken channel; those three failure types fall
				// back to Abort so the old proxy is always released and the new one is still
				// returned.
				communicationObject?.Close();
			}
			catch (FaultException)
			{
				communicationObject?.Abort();
			}
			catch (CommunicationException)
			{
				communicationObject?.Abort();
			}
			catch (TimeoutException)
			{
				communicationObject?.Abort();
			}
			return pNew;
		}

		/// <summary>
		///     Remove callback
		/// </summary>
		/// <param name="pClientIpAddress">client ip address</param>
		public void UnregisterCallback(IPAddress pClientIpAddress)
		{
			var agent = default(IAgent);
			// Removing an address that is not registered is a no-op; the proxy is dropped without
			// being closed.
			mCallbacks.TryRemove(pClientIpAddress, out agent);
		}

		/// <summary>
		///     Update heartbeat
		/// </summary>
		/// <param name="pIPAddress">Agent IP Address</param>
		public void UpdateHeartbeat(IPAddress pIPAddress)
		{
		}

		/// <summary>
		///     Execute sensor
		/// </summary>
		/// <param name="pGuid">sensor guid</param>
		/// <param name="pVersion">sensor version</param>
		/// <param name="pAgentIpAddress">agent ip address</param>
		/// <exception cref="AgentCallbackNotFoundException">agent not found</exception>
		/// <exception cref="FaultException">exception generated from agent</exception>
		public SensorData ExecuteSensor(Guid pGuid, int pVersion, IPAddress pAgentIpAddress)
		{
			var agent = default(IAgent);
			// The lookup and the call are not atomic: the agent may be replaced or removed by
			// another thread in between.
			if (!mCallbacks.TryGetValue(pAgentIpAddress, out agent))
			{
				throw new AgentCallbackNotFoundException(string.Format(CultureInfo.InvariantCulture,
					"Callback for agent {0} not found.", pAgentIpAddress));
			}
			// Any connection failure evicts the agent before rethrowing, so later calls get
			// AgentCallbackNotFoundException until the agent registers again.
			try
			{
				return agent.ExecuteSensor(pGuid, pVersion);
			}
			catch (FaultException)
			{
				RemoveAgent(pAgentIpAddress, agent);
				throw;
			}
			catch (CommunicationException)
			{
				RemoveAgent(pAgentIpAddress, agent);
				throw;
			}
			catch (TimeoutException)
			{
				RemoveAgent(pAgentIpAddress, agent);
				throw;
			}
		}

		/// <summary>
		///     Unregister agent, only if the given proxy is still the registered one
		/// </summary>
		private void RemoveAgent(IPAddress pAddress, IAgent pAgent)
		{
			((ICollection<KeyValuePair<IPAddress, IAgent>>)mCallbacks).Remove(new KeyValuePair<IPAddress, IAgent>(pAddress, pAgent));
			// Abort rather than Close, because the channel has just failed and a graceful close
			// could block or throw.
			if (pAgent is ICommunicationObject communicationObject)
			{
				communicationObject.Abort();
			}
		}

		/// <summary>
		///     Dictionary of agent callbacks, thread safe
		/// </summary>
		private readonly ConcurrentDictionary<IPAddress, IAgent> mCallbacks = new ConcurrentDictionary<IPAddress, IAgent>();

		/// <summary>
		///     Singleton instance
		/// </summary>
		private static readonly Lazy<AgentRepository> sInstance =
			new Lazy<AgentRepository>(() => new AgentRepository());
	}
}
