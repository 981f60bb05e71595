using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Result of one <see cref="TemperatureSensor"/> check: the temperature read from the Cleware
	/// device. Mapped by <see cref="TemperatureSensorDataMapping"/>.
	/// </summary>
	[DataContract]
	public class TemperatureSensorData : SensorData
	{
		#region Private Constants
		private const string cPropertyTemperature = "Temperature";
		#endregion

		#region Private Fields
		private double mTemperature;
		#endregion

		#region Properties

		/// <summary>
		/// Temperature in degrees Celsius.
		/// </summary>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TypeConverter(typeof(FormattedTemperatureTypeConverter))]
		[TemplateEngineSource(typeof(TemperatureSensorData), cPropertyTemperature, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual double Temperature
		{
			get { return mTemperature; }
			set { mTemperature = value; }
		}

		#endregion
	}

	/// <summary>
	/// Union-subclass mapping: each TemperatureSensorData row lives in its own table holding the
	/// inherited columns too.
	/// </summary>
	public class TemperatureSensorDataMapping : NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<TemperatureSensorData>
	{
		public TemperatureSensorDataMapping()
		{
			Table("TemperatureSensorData");
			Property(x => x.Temperature);
		}
	}
}
