using System;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;

namespace Cysaren.ServerSentinel.Wcf
{
    /// <summary>
    /// A client of one service contract. Its transparent proxy forwards each call to the channel and turns
    /// communication failures into <see cref="WcfClientException"/> (or <see cref="WcfClientExtendedException"/>
    /// when the service cannot be reached), so callers catch only these. Dispose closes the channel.
    /// </summary>
    public class WcfClientProxy<T> : RealProxy, IDisposable
        where T : class
    {
        private readonly ChannelFactory<T> _Factory;

        private T _Channel;

        public WcfClientProxy(ChannelFactory<T> pFactory)
            : base(typeof(T))
        {
            _Factory = pFactory ?? throw new ArgumentNullException(nameof(pFactory));
            Retries = 2;
        }

        /// <summary>
        /// How often Open tries again when the service cannot be reached (a second apart).
        /// </summary>
        public int Retries { get; set; }

        /// <summary>
        /// Opens the channel to the service.
        /// </summary>
        public void Open()
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    var channel = _Factory.CreateChannel();
                    ((ICommunicationObject)channel).Open();
                    _Channel = channel;
                    return;
                }
                catch (Exception ex) when (attempt < Retries && (ex is EndpointNotFoundException || ex is SocketException || ex is TimeoutException))
                {
                    Thread.Sleep(TimeSpan.FromSeconds(1));
                }
                catch (Exception ex)
                {
                    throw Translate(ex);
                }
            }
        }

        /// <summary>
        /// The typed proxy whose calls go to the service.
        /// </summary>
        public new T GetTransparentProxy()
        {
            return this.GetTransparentProxy<T>();
        }

        public override IMessage Invoke(IMessage pMessage)
        {
            var call = (IMethodCallMessage)pMessage;

            if (_Channel == null)
                Open();

            try
            {
                object result = ((MethodInfo)call.MethodBase).Invoke(_Channel, call.Args);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
            catch (TargetInvocationException ex)
            {
                return new ReturnMessage(Translate(ex.InnerException ?? ex), call);
            }
        }

        private Exception Translate(Exception pException)
        {
            var address = _Factory.Endpoint.Address?.Uri;
            switch (pException)
            {
                case EndpointNotFoundException _:
                case SocketException _: // Mono's net.tcp channel reports a refused connection so
                    return new WcfClientExtendedException(
                        "The ServerSentinel service could not be reached at " + address + ".",
                        "Make sure the ServerSentinel service is running and that its port is open.",
                        pException);
                case FaultException fault:
                    return new WcfClientException(fault.Message, fault);
                case CommunicationException _:
                case TimeoutException _:
                case ObjectDisposedException _:
                    return new WcfClientException(pException.Message, pException);
                default:
                    return pException;
            }
        }

        public void Dispose()
        {
            if (_Channel != null)
            {
                ((ICommunicationObject)_Channel).CloseSafely();
                _Channel = null;
            }
            ((ICommunicationObject)_Factory).CloseSafely();
        }
    }
}
