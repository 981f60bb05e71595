using System.ComponentModel;
using System.Runtime.Serialization;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Sensor data for the <see cref="MailFlowSensor"/>.
	/// </summary>
	[DataContract]
	public class MailFlowSensorData : NetworkSensorData
	{
	    /// <summary>
	    /// Matches the property name that is passed as text in the attribute below; renaming the
	    /// property without changing this string breaks the link.
	    /// </summary>
	    private const string EmailArrivedName = "EmailArrived";
	    private bool _emailArrived;

	    /// <summary>
		/// Gets or sets a value indicating whether the email was received.
		/// </summary>
		/// <value>
		/// <c>true</c> if the email was received; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		[ReadOnly(true)]
		[DefaultValue(false)]
		[TemplateEngineSource(typeof(MailFlowSensorData),"EmailArrived","TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual bool EmailArrived
		{
			// An explicit backing field with no extra logic; the value defaults to false until a
			// check sets it.
			get { return _emailArrived; }
			set { _emailArrived = value; }
		}
	}
}
