// Stand-in for Independentsoft.Exchange.ServiceRequestException (the library is not served): the Exchange
// server answered a request with an error; the action logs Message and the XML of the answer.
using System;

namespace Independentsoft.Exchange
{
	/// <summary>
	/// An EWS request was answered with an error (a SOAP fault or an error response message).
	/// </summary>
	public class ServiceRequestException : Exception
	{
		public ServiceRequestException(string pMessage, string pXmlMessage) : this(pMessage, pXmlMessage, null)
		{
		}

		public ServiceRequestException(string pMessage, string pXmlMessage, Exception pInnerException) : base(pMessage, pInnerException)
		{
			XmlMessage = pXmlMessage;
		}

		/// <summary>
		/// The XML the server answered with.
		/// </summary>
		public string XmlMessage { get; private set; }
	}
}
