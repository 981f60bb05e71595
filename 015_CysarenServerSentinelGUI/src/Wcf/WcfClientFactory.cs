using System;
using System.Collections.Generic;
using System.ServiceModel;
using Cysaren.ServerSentinel.Configuration;
using Jam.ServiceModel;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// Creates the GUI's clients of the service's config-test endpoints (net.tcp, without transport
    /// security, with the limits of <see cref="WcfBindings"/>). The addresses come from the GUI's WCF
    /// settings: net.tcp://localhost:50200/com/jam/serversentinel/configtest(eventbased) by default.
    /// </summary>
    public static class WcfClientFactory
    {
        /// <summary>
        /// A client of the service contract <typeparamref name="T"/>; call Open before using its proxy.
        /// </summary>
        public static WcfClientProxy<T> Create<T>()
            where T : class
        {
            return new WcfClientProxy<T>(Prepare(new ChannelFactory<T>(BuildBinding(), GetEndpointAddress(typeof(T)))));
        }

        /// <summary>
        /// A client of the duplex service contract <typeparamref name="T"/> whose callbacks go to
        /// <paramref name="pCallback"/>.
        /// </summary>
        public static WcfClientProxy<T> Create<T, TCallback>(TCallback pCallback)
            where T : class
            where TCallback : class
        {
            if (pCallback == null)
                throw new ArgumentNullException(nameof(pCallback));

            return new WcfClientProxy<T>(Prepare(new DuplexChannelFactory<T>(new InstanceContext(pCallback), BuildBinding(), GetEndpointAddress(typeof(T)))));
        }

        /// <summary>
        /// Applies the contract's [NetDataContractSerializer], as the framework's own channel factory does: Mono does
        /// not take contract behaviours from the contract's attributes.
        /// </summary>
        private static TFactory Prepare<TFactory>(TFactory pFactory)
            where TFactory : ChannelFactory
        {
            NetDataContractSerializerAttribute.ApplyTo(pFactory.Endpoint);
            return pFactory;
        }

        private static NetTcpBinding BuildBinding()
        {
            var binding = WcfBindings.BuildNetTcpBinding();
            binding.Security.Mode = SecurityMode.None;
            return binding;
        }

        private static EndpointAddress GetEndpointAddress(Type pContract)
        {
            var settings = Settings.Gui.WcfSettings;
            var uris = new Dictionary<Type, string>
            {
                { typeof(IConfigTestService), settings.ConfigTestUri },
                { typeof(IConfigTestEventbasedService), settings.ConfigTestEventbasedUri }
            };

            if (!uris.TryGetValue(pContract, out var uri))
                throw new ArgumentException("No endpoint is configured for " + pContract.FullName, nameof(pContract));

            return new EndpointAddress(uri);
        }
    }
}
