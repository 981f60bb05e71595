// Stand-in for the maker's framework, Jam.ServiceModel.WCFServiceHost: the named-pipe endpoint of a
// helper process (RemoteEndPointExe) that a client reaches through WCFClientChannelFactory.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Describes the WCF endpoint of a helper process on <see cref="Server"/> and owns the client
	/// channels opened to it; disposing closes them.
	/// </summary>
	public sealed class WCFServiceHost : IDisposable
	{
		#region WcfBindingType

		/// <summary>
		/// The binding the endpoint uses.
		/// </summary>
		public enum WcfBindingType
		{
			/// <summary>
			/// A named pipe with buffered messages.
			/// </summary>
			NetNamedPipeBinding,

			/// <summary>
			/// A named pipe with streamed messages.
			/// </summary>
			NamedPipeTransferMode
		}

		#endregion

		private readonly List<ICommunicationObject> mOpenedObjects = new List<ICommunicationObject>();
		private bool mDisposed;

		/// <summary>
		/// Creates the description of an endpoint with the binding <paramref name="pBindingType"/>.
		/// </summary>
		public WCFServiceHost(WcfBindingType pBindingType)
		{
			BindingType = pBindingType;
			Server = "localhost";
		}

		#region Properties

		/// <summary>
		/// The binding of the endpoint.
		/// </summary>
		public WcfBindingType BindingType { get; private set; }

		/// <summary>
		/// The exe of the process that hosts the endpoint.
		/// </summary>
		public string RemoteEndPointExe { get; set; }

		/// <summary>
		/// The product name; part of the endpoint address.
		/// </summary>
		public string ProductName { get; set; }

		/// <summary>
		/// The computer of the endpoint.
		/// </summary>
		public string Server { get; set; }

		/// <summary>
		/// Tells apart several hosts of one product; part of the endpoint address.
		/// </summary>
		public string InstanceIdentifier { get; set; }

		#endregion

		#region Endpoint

		/// <summary>
		/// The address of the endpoint of the contract <paramref name="pContract"/>:
		/// net.pipe://Server/ProductName/InstanceIdentifier/ContractName.
		/// </summary>
		internal EndpointAddress GetAddress(Type pContract)
		{
			var lBuilder = new UriBuilder(Uri.UriSchemeNetPipe, string.IsNullOrEmpty(Server) ? "localhost" : Server)
			{
				Path = Uri.EscapeDataString(ProductName ?? string.Empty) + "/" + Uri.EscapeDataString(InstanceIdentifier ?? string.Empty) + "/" + pContract.Name
			};
			return new EndpointAddress(lBuilder.Uri);
		}

		/// <summary>
		/// A binding of <see cref="BindingType"/> whose timeouts are <paramref name="pTimeout"/>.
		/// </summary>
		internal Binding CreateBinding(TimeSpan pTimeout)
		{
			var lBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport)
			{
				MaxReceivedMessageSize = int.MaxValue,
				OpenTimeout = pTimeout,
				SendTimeout = pTimeout,
				ReceiveTimeout = pTimeout,
				CloseTimeout = pTimeout,
				TransferMode = BindingType == WcfBindingType.NamedPipeTransferMode ? TransferMode.Streamed : TransferMode.Buffered
			};
			lBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
			lBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
			return lBinding;
		}

		/// <summary>
		/// Keeps <paramref name="pObject"/> to close it on <see cref="Dispose"/>.
		/// </summary>
		internal void Own(ICommunicationObject pObject)
		{
			lock (mOpenedObjects)
			{
				if (mDisposed)
					throw new ObjectDisposedException(nameof(WCFServiceHost));
				mOpenedObjects.Add(pObject);
			}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// Closes the channels and factories opened to the endpoint; a faulted one is aborted.
		/// </summary>
		public void Dispose()
		{
			ICommunicationObject[] lObjects;
			lock (mOpenedObjects)
			{
				if (mDisposed)
					return;
				mDisposed = true;
				lObjects = mOpenedObjects.ToArray();
				mOpenedObjects.Clear();
			}
			for (int i = lObjects.Length - 1; i >= 0; i--)
			{
				try
				{
					if (lObjects[i].State == CommunicationState.Faulted)
						lObjects[i].Abort();
					else
						lObjects[i].Close();
				}
				catch (CommunicationException)
				{
					lObjects[i].Abort();
				}
				catch (TimeoutException)
				{
					lObjects[i].Abort();
				}
			}
		}

		#endregion
	}
}
