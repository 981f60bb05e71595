// Stand-in for the maker's framework, Jam.ServiceModel.ServiceHost<T>: a typed System.ServiceModel.ServiceHost.
using System;
using System.ServiceModel.Description;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Hosts the service class <typeparamref name="T"/>.
	/// </summary>
	/// <typeparam name="T">The class that implements the service contracts.</typeparam>
	public class ServiceHost<T> : System.ServiceModel.ServiceHost
	{
		/// <summary>
		/// Creates a host of <typeparamref name="T"/> with the base addresses <paramref name="pBaseAddresses"/>.
		/// </summary>
		public ServiceHost(params Uri[] pBaseAddresses) : base(typeof(T), pBaseAddresses)
		{
		}

		/// <summary>
		/// Creates a host of the single instance <paramref name="pSingleton"/>.
		/// </summary>
		public ServiceHost(T pSingleton, params Uri[] pBaseAddresses) : base(pSingleton, pBaseAddresses)
		{
		}

		/// <summary>
		/// Applies the <see cref="NetDataContractSerializerAttribute"/> of the endpoints' contracts before the runtime is built.
		/// </summary>
		protected override void OnOpening()
		{
			base.OnOpening();
			foreach (ServiceEndpoint lEndpoint in Description.Endpoints)
				NetDataContractSerializerAttribute.ApplyTo(lEndpoint);
		}
	}
}
