using System;
using System.Runtime.Serialization;
using Cysaren.DataModel.Sensors;
using NHibernate.Mapping.Attributes;
using Cysaren.ServerSentinel.Properties;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>Event arguments</summary>
	public class RequestEventArgs : EventArgs {
		/// <summary>
		/// The request is set once in the constructor and never replaced, so handlers see the same
		/// request that is being sent.
		/// </summary>
		private readonly HttpWebRequest m_httpWebRequest;

		/// <summary>Constructor</summary>
		public RequestEventArgs(HttpWebRequest pHttpWebRequest) { m_httpWebRequest = pHttpWebRequest; }

		/// <summary>A web request</summary>
		public HttpWebRequest HttpWebRequest { get { return m_httpWebRequest; } }
	}//RequestEventArgs

	/// <summary>An abstract base class for network sensors</summary>
	[JoinedSubclass(0, ExtendsType = typeof (Sensor))]
	[Key(1, Column = "Sensor_Id")]
	[DataContract]
	public abstract class NetworkSensor : Sensor
	{
		/// <summary>Initializes a new instance of the <see cref="NetworkSensor"/> class.</summary>
		protected NetworkSensor() {}

		/// <summary>The default web icon.</summary>
		protected const string cWebIcon = "sensor_http_16";

		/// <summary>Checks this sensor.</summary>
		/// <returns>Any datamodel related data from this check.</returns>
		public abstract override CheckResult Check();

		/// <summary>
		/// Each sensor type supplies its own result data; network sensors always create a
		/// NetworkSensorData.
		/// </summary>
		public override SensorData CreateSensorData() {
			return new NetworkSensorData();
		}

		/// <summary>Called to validate the certificate.</summary>
		protected virtual bool ValidateRemoteCertificate(
			object pSender, X509Certificate pCertificate, X509Chain pChain, SslPolicyErrors pPolicyErrors) {
			// The callback signature matches RemoteCertificateValidationCallback. Any policy
			// error, such as a name mismatch, an unavailable certificate or a chain error, rejects
			// the connection unless a subclass overrides this.
			return pPolicyErrors == SslPolicyErrors.None;
		}
	}//class
}//NameSpace
