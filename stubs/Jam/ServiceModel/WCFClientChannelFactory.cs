// Stand-in for the maker's framework, Jam.ServiceModel.WCFClientChannelFactory.
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Opens client channels to the endpoint of a <see cref="WCFServiceHost"/>.
	/// </summary>
	public static class WCFClientChannelFactory
	{
		/// <summary>
		/// Opens a channel of the contract <typeparamref name="TInterface"/> to <paramref name="pServiceHost"/>
		/// and tests it (see <see cref="GetWFCObject{TInterface,TCallback}(WCFServiceHost,int,TCallback,bool,bool,EndpointIdentity)"/>).
		/// </summary>
		public static TInterface GetWFCObject<TInterface, TCallback>(WCFServiceHost pServiceHost, int pTimeoutSeconds, TCallback pCallback)
			where TInterface : class
		{
			return GetWFCObject<TInterface, TCallback>(pServiceHost, pTimeoutSeconds, pCallback, true, false, null);
		}

		/// <summary>
		/// Opens a channel of the contract <typeparamref name="TInterface"/> to <paramref name="pServiceHost"/>.
		/// The channel is duplex when <paramref name="pCallback"/> is an object other than <see cref="CallBackDummy"/>.
		/// </summary>
		/// <param name="pServiceHost">The endpoint; it owns the channel and closes it when disposed.</param>
		/// <param name="pTimeoutSeconds">The timeout of the channel's calls, and how long the endpoint is waited for.</param>
		/// <param name="pCallback">The callback object of a duplex contract, or null.</param>
		/// <param name="pTestChannel">For a contract derived from <see cref="ITestChannel"/>: call TestChannel until
		/// the helper process answers (it may still be starting), at most <paramref name="pTimeoutSeconds"/> long.</param>
		/// <param name="pThrowOnTestFailure">Whether a failed test throws; otherwise null is returned.</param>
		/// <param name="pIdentity">The identity expected of the endpoint, or null.</param>
		public static TInterface GetWFCObject<TInterface, TCallback>(WCFServiceHost pServiceHost, int pTimeoutSeconds, TCallback pCallback,
			bool pTestChannel, bool pThrowOnTestFailure, EndpointIdentity pIdentity)
			where TInterface : class
		{
			if (pServiceHost == null)
				throw new ArgumentNullException(nameof(pServiceHost));
			TimeSpan lTimeout = TimeSpan.FromSeconds(pTimeoutSeconds);
			EndpointAddress lAddress = pServiceHost.GetAddress(typeof(TInterface));
			if (pIdentity != null)
				lAddress = new EndpointAddress(lAddress.Uri, pIdentity);

			ChannelFactory<TInterface> lFactory = pCallback == null || pCallback is CallBackDummy
				? new ChannelFactory<TInterface>(pServiceHost.CreateBinding(lTimeout), lAddress)
				: new DuplexChannelFactory<TInterface>(new InstanceContext(pCallback), pServiceHost.CreateBinding(lTimeout), lAddress);
			NetDataContractSerializerAttribute.ApplyTo(lFactory.Endpoint);
			pServiceHost.Own(lFactory);
			Stopwatch lWatch = Stopwatch.StartNew();
			while (true)
			{
				TInterface lChannel = lFactory.CreateChannel();
				var lTest = lChannel as ITestChannel;
				if (!pTestChannel || lTest == null)
				{
					pServiceHost.Own((ICommunicationObject)lChannel);
					return lChannel;
				}
				try
				{
					lTest.TestChannel();
					pServiceHost.Own((ICommunicationObject)lChannel);
					return lChannel;
				}
				catch (EndpointNotFoundException)
				{
					// The helper process has not opened its endpoint yet: try again with a new channel.
					((ICommunicationObject)lChannel).Abort();
				}
				if (lWatch.Elapsed >= lTimeout)
				{
					if (pThrowOnTestFailure)
						throw new EndpointNotFoundException("No answer from " + lAddress.Uri + " within " + lTimeout + ".");
					return null;
				}
				Thread.Sleep(250);
			}
		}
	}
}
