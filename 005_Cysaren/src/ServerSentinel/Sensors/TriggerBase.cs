using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// When a sensor is checked. A trigger writes itself as the text of an element that the caller
	/// opens and closes (the element name is the trigger's class name); ReadXml reads that element
	/// back, including its start and end tag.
	/// </summary>
	[KnownType(typeof(CronTrigger))]
	[KnownType(typeof(IntervalTrigger))]
	public abstract class TriggerBase : ITrigger, IXmlSerializable
	{
		/// <summary>
		/// False when the trigger's settings could never fire (e.g. a bad cron expression).
		/// </summary>
		public abstract bool IsValid();

		public abstract void ReadXml(XmlReader pReader);

		public abstract void WriteXml(XmlWriter pWriter);

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}
	}
}
