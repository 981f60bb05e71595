/*
 * Builds the WCF bindings for TCP and named-pipe endpoints. Both use the same base limits:
 * ten-minute send and receive timeouts, one-minute open and close timeouts, and a 2 MB cap on
 * received messages. TCP also gets a 50-connection limit. Each Build method creates a new binding.
 * When WatchConfig reports debug mode, a private helper then lengthens the timeouts in place and
 * returns the same instance.
 */
using System;
using System.ServiceModel;
using ByteSizeLib;
using Cysaren.DataModel.Service;

namespace Cysaren.ServerSentinel.Wcf
{
    public static class WcfBindings
    {
        public static NetTcpBinding BuildNetTcpBinding()
        {
            NetTcpBinding lNetTcpBinding;
            lNetTcpBinding = new NetTcpBinding
                                 {
                                     ReceiveTimeout = TimeSpan.FromMinutes(10),
                                     SendTimeout = TimeSpan.FromMinutes(10),
                                     OpenTimeout = TimeSpan.FromMinutes(1),
                                     CloseTimeout = TimeSpan.FromMinutes(1),
                                     MaxReceivedMessageSize = (long)ByteSize.FromMegaBytes(2).Bytes,
                                     MaxConnections = 50
                                 };

            // The flag is read on every call, so a change in debug mode affects only bindings
            // built afterwards.
            if (WatchConfig.IsDebugMode)
            {
                return ModifyNetTcpBindingForDebugging(lNetTcpBinding);
            }
            else
            {
                return lNetTcpBinding;
            }
        }

        /// <summary>
        /// Changes and returns the binding it was given rather than a copy. Receive and send
        /// timeouts become one hour, and open and close become ten minutes.
        /// </summary>
        private static NetTcpBinding ModifyNetTcpBindingForDebugging(NetTcpBinding pNetTcpBinding)
        {
            pNetTcpBinding.ReceiveTimeout = TimeSpan.FromHours(1);
            pNetTcpBinding.SendTimeout = TimeSpan.FromHours(1);
            pNetTcpBinding.CloseTimeout = TimeSpan.FromMinutes(10);
            pNetTcpBinding.OpenTimeout = TimeSpan.FromMinutes(10);

            return pNetTcpBinding;
        }

        /// <summary>
        /// Mirrors BuildNetTcpBinding but sets no MaxConnections, so the named-pipe default
        /// applies.
        /// </summary>
        public static NetNamedPipeBinding BuildNetNamedPipeBinding()
        {
            NetNamedPipeBinding lNetNamedPipeBinding;
            lNetNamedPipeBinding = new NetNamedPipeBinding
                                       {
                                           ReceiveTimeout = TimeSpan.FromMinutes(10),
                                           SendTimeout = TimeSpan.FromMinutes(10),
                                           OpenTimeout = TimeSpan.FromMinutes(1),
                                           CloseTimeout = TimeSpan.FromMinutes(1),
                                           MaxReceivedMessageSize = (long)ByteSize.FromMegaBytes(2).Bytes
                                       };
            if (WatchConfig.IsDebugMode)
            {
                return ModifyNetNamedPipeBindingForDebugging(lNetNamedPipeBinding);
            }
            else
            {
                return lNetNamedPipeBinding;
            }
        }

        /// <summary>
        /// Works like the TCP helper, except that open and close timeouts become five minutes
        /// instead of ten.
        /// </summary>
        private static NetNamedPipeBinding ModifyNetNamedPipeBindingForDebugging(NetNamedPipeBinding pNetNamedPipeBinding)
        {
            pNetNamedPipeBinding.ReceiveTimeout = TimeSpan.FromHours(1);
            pNetNamedPipeBinding.SendTimeout = TimeSpan.FromHours(1);
            pNetNamedPipeBinding.CloseTimeout = TimeSpan.FromMinutes(5);
            pNetNamedPipeBinding.OpenTimeout = TimeSpan.FromMinutes(5);

            return pNetNamedPipeBinding;
        }
    }
}
