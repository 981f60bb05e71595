using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;
using NHibernate.Type;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Result of one <see cref="ContactSensor"/> check: whether the contact (or the aggregated
	/// contacts) read closed. Mapped by <see cref="ContactSensorDataMapping"/>.
	/// </summary>
	[DataContract]
	public class ContactSensorData : SensorData
	{
		#region Private Constants
		private const string cPropertyContactStatus = "ContactStatus";
		#endregion

		#region Private Fields
		private ContactStatusEnumeration mContactStatus;
		#endregion

		#region Properties

		/// <summary>
		/// True when the contact is closed, False when it is open, Unknown when it was not read.
		/// </summary>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		[TemplateEngineSource(typeof(ContactSensorData), cPropertyContactStatus, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual ContactStatusEnumeration ContactStatus
		{
			get { return mContactStatus; }
			set { mContactStatus = value; }
		}

		#endregion
	}

	/// <summary>
	/// Union-subclass mapping: each ContactSensorData row lives in its own table holding the
	/// inherited columns too; the status is stored by name.
	/// </summary>
	public class ContactSensorDataMapping : NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<ContactSensorData>
	{
		public ContactSensorDataMapping()
		{
			Table("ContactSensorData");
			Property(x => x.ContactStatus, pMapper => pMapper.Type<EnumStringType<ContactStatusEnumeration>>());
		}
	}
}
