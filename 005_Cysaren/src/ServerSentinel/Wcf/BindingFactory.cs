using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Cysaren.ServerSentinel.Wcf
{
	/// <summary>
	///     Various settings of communication
	/// </summary>
	public static class BindingFactory
	{
		/// <summary>
		///     Returns net.tcp binding
		/// </summary>
		public static NetTcpBinding BuildTcpBinding()
		{
			// All four timeouts are five minutes, so a silent agent can hold a sensor call that
			// long before TimeoutException. Message size limits are int.MaxValue; at most 20
			// connections are accepted or queued.
			var binding = new NetTcpBinding
			{
				ReceiveTimeout = new TimeSpan(0, 5, 0),
				SendTimeout = new TimeSpan(0, 5, 0),
				OpenTimeout = new TimeSpan(0, 5, 0),
				CloseTimeout = new TimeSpan(0, 5, 0),
				MaxBufferPoolSize = int.MaxValue,
				MaxReceivedMessageSize = int.MaxValue,
				MaxBufferSize = int.MaxValue,
				ListenBacklog = 20,
				MaxConnections = 20,
				ReliableSession = new OptionalReliableSession(new ReliableSessionBindingElement()),
				Security =
				{
					Mode = SecurityMode.None
				}
			};
			return binding;
		}

		/// <summary>
		///     Returns net.tcp binding with Message security
		/// </summary>
		/// <returns></returns>
		public static NetTcpBinding BuildSecureTcpBinding()
		{
			var binding = BuildTcpBinding();
			// Builds on the plain TCP settings and only swaps security: TLS on the transport plus
			// user-name credentials inside the message.
			binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
			binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
			binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
			binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
			return binding;
		}

		/// <summary>
		///     Returns net.pipe binding
		/// </summary>
		public static NetNamedPipeBinding BuildNetNamedPipeBinding()
		{
			var binding = new NetNamedPipeBinding();
			return binding;
		}

		/// <summary>
		///     Returns tcp binding with GZip compreesion.. does not work together with Message Security
		/// </summary>
		public static CustomBinding BuildNetTcpBindingWithCompression()
		{
			var binding = new CustomBinding();
			var encoding = default(BinaryMessageEncodingBindingElement);
			var transport = default(TcpTransportBindingElement);
			var security = default(SslStreamSecurityBindingElement);
			{
				var encodingElement = new BinaryMessageEncodingBindingElement();
				// Binary encoding with GZip compression.
				encodingElement.CompressionFormat = CompressionFormat.GZip;
				encoding = encodingElement;
			}
			transport = new TcpTransportBindingElement();
			security = new SslStreamSecurityBindingElement();
			// Elements are added SSL stream, encoding, transport; channel stacks expect the
			// transport element to be last.
			binding.Elements.Add(security);
			binding.Elements.Add(encoding);
			binding.Elements.Add(transport);
			return new CustomBinding(binding);
		}
	}
}
