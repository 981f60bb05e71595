// Stand-in for the maker's framework, Jam.ServiceModel.ServiceErrorBehaviorAttribute.
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Jam.ServiceModel
{
	/// <summary>
	/// On a service class: adds an error handler of the given type to every channel dispatcher of the service.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class ServiceErrorBehaviorAttribute : Attribute, IServiceBehavior
	{
		private readonly Type mErrorHandlerType;

		/// <summary>
		/// Creates the attribute for the handler type <paramref name="pErrorHandlerType"/>, which implements
		/// <see cref="IErrorHandler"/> and has a parameterless constructor.
		/// </summary>
		public ServiceErrorBehaviorAttribute(Type pErrorHandlerType)
		{
			if (pErrorHandlerType == null)
				throw new ArgumentNullException(nameof(pErrorHandlerType));
			if (!typeof(IErrorHandler).IsAssignableFrom(pErrorHandlerType))
				throw new ArgumentException(pErrorHandlerType + " does not implement IErrorHandler.", nameof(pErrorHandlerType));
			mErrorHandlerType = pErrorHandlerType;
		}

		#region IServiceBehavior

		public void AddBindingParameters(ServiceDescription pServiceDescription, ServiceHostBase pServiceHostBase, Collection<ServiceEndpoint> pEndpoints, BindingParameterCollection pBindingParameters)
		{
		}

		public void ApplyDispatchBehavior(ServiceDescription pServiceDescription, ServiceHostBase pServiceHostBase)
		{
			var lHandler = (IErrorHandler)Activator.CreateInstance(mErrorHandlerType);
			foreach (ChannelDispatcherBase lDispatcherBase in pServiceHostBase.ChannelDispatchers)
			{
				var lDispatcher = lDispatcherBase as ChannelDispatcher;
				if (lDispatcher != null)
					lDispatcher.ErrorHandlers.Add(lHandler);
			}
		}

		public void Validate(ServiceDescription pServiceDescription, ServiceHostBase pServiceHostBase)
		{
		}

		#endregion
	}
}
