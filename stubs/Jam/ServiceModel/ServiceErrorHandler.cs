// Stand-in for the maker's framework, Jam.ServiceModel.ServiceErrorHandler.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Jam.Diagnostics.Logging;

namespace Jam.ServiceModel
{
	/// <summary>
	/// Logs the errors a service does not handle itself; the fault WCF sends is left as it is.
	/// </summary>
	public class ServiceErrorHandler : IErrorHandler
	{
		private static readonly ILog cLogger = LogManager.GetLogger(typeof(ServiceErrorHandler));

		/// <summary>
		/// Logs <paramref name="pError"/>; a <see cref="FaultException"/> is an answer to the client and is logged as debug.
		/// </summary>
		/// <returns>false: the session and the instance context are handled as WCF does by default.</returns>
		public bool HandleError(Exception pError)
		{
			if (pError is FaultException)
				cLogger.Debug("Fault sent to a client.", pError);
			else
				cLogger.Error("Unhandled error in a WCF service.", pError);
			return false;
		}

		/// <summary>
		/// Leaves the fault unchanged.
		/// </summary>
		public void ProvideFault(Exception pError, MessageVersion pVersion, ref Message pFault)
		{
		}
	}
}
