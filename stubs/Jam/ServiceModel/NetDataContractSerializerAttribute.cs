// Stand-in for the maker's framework, Jam.ServiceModel.NetDataContractSerializerAttribute: makes WCF
// serialize a contract's messages with the NetDataContractSerializer (which carries the .NET types).
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Jam.ServiceModel
{
	/// <summary>
	/// On a service or callback contract: its operations are serialized with the <see cref="NetDataContractSerializer"/>,
	/// on the client and on the service side.
	/// </summary>
	[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = false)]
	public sealed class NetDataContractSerializerAttribute : Attribute, IContractBehavior
	{
		#region IContractBehavior

		public void AddBindingParameters(ContractDescription pContract, ServiceEndpoint pEndpoint, BindingParameterCollection pParameters)
		{
		}

		public void ApplyClientBehavior(ContractDescription pContract, ServiceEndpoint pEndpoint, ClientRuntime pClientRuntime)
		{
			ReplaceSerializers(pContract);
		}

		public void ApplyDispatchBehavior(ContractDescription pContract, ServiceEndpoint pEndpoint, DispatchRuntime pDispatchRuntime)
		{
			ReplaceSerializers(pContract);
		}

		public void Validate(ContractDescription pContract, ServiceEndpoint pEndpoint)
		{
		}

		#endregion

		/// <summary>
		/// Applies the attribute of the contract (or of its callback contract) of <paramref name="pEndpoint"/> to it, for
		/// runtimes that do not take contract behaviours from attributes (Mono): adds it to the contract's behaviours and
		/// replaces the serializers now, since such a runtime builds the operations' formatters before it calls the
		/// contract behaviours. Called by <see cref="ServiceHost{T}"/> and <see cref="WCFClientChannelFactory"/>
		/// before the host opens or the channel is created.
		/// </summary>
		public static void ApplyTo(ServiceEndpoint pEndpoint)
		{
			if (pEndpoint == null)
				throw new ArgumentNullException(nameof(pEndpoint));
			ContractDescription lContract = pEndpoint.Contract;
			var lAttribute = lContract.Behaviors.Find<NetDataContractSerializerAttribute>() ?? Find(lContract.ContractType) ?? Find(lContract.CallbackContractType);
			if (lAttribute == null)
				return;
			if (!lContract.Behaviors.Contains(lAttribute))
				lContract.Behaviors.Add(lAttribute);
			ReplaceSerializers(lContract);
		}

		private static NetDataContractSerializerAttribute Find(Type pContractType)
		{
			return pContractType == null ? null : (NetDataContractSerializerAttribute)GetCustomAttribute(pContractType, typeof(NetDataContractSerializerAttribute));
		}

		/// <summary>
		/// Puts a NetDataContractSerializer behaviour in place of the DataContractSerializer behaviour of each operation.
		/// </summary>
		private static void ReplaceSerializers(ContractDescription pContract)
		{
			foreach (OperationDescription lOperation in pContract.Operations)
			{
				DataContractSerializerOperationBehavior lCurrent = lOperation.Behaviors.Find<DataContractSerializerOperationBehavior>();
				if (lCurrent is NetDataContractOperationBehavior)
					continue;
				if (lCurrent != null)
					lOperation.Behaviors.Remove(lCurrent);
				lOperation.Behaviors.Add(new NetDataContractOperationBehavior(lOperation));
			}
		}

		/// <summary>
		/// Creates NetDataContractSerializers for an operation.
		/// </summary>
		private sealed class NetDataContractOperationBehavior : DataContractSerializerOperationBehavior
		{
			internal NetDataContractOperationBehavior(OperationDescription pOperation) : base(pOperation)
			{
			}

			public override XmlObjectSerializer CreateSerializer(Type pType, string pName, string pNamespace, IList<Type> pKnownTypes)
			{
				return new NetDataContractSerializer(pName, pNamespace);
			}

			public override XmlObjectSerializer CreateSerializer(Type pType, XmlDictionaryString pName, XmlDictionaryString pNamespace, IList<Type> pKnownTypes)
			{
				return new NetDataContractSerializer(pName, pNamespace);
			}
		}
	}
}
