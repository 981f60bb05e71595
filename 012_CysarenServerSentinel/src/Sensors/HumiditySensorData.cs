using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Result of one <see cref="HumiditySensor"/> check: the humidity and temperature read from the
	/// Cleware device. Mapped by <see cref="HumiditySensorDataMapping"/>.
	/// </summary>
	[DataContract]
	public class HumiditySensorData : SensorData
	{
		#region Private Constants
		private const string cPropertyHumidity = "Humidity";
		private const string cPropertyTemperature = "Temperature";
		#endregion

		#region Private Fields
		private double mHumidity;
		private double mTemperature;
		#endregion

		#region Properties

		/// <summary>
		/// Relative humidity in percent.
		/// </summary>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TypeConverter(typeof(TypeConverterPercentage))]
		[TemplateEngineSource(typeof(HumiditySensorData), cPropertyHumidity, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual double Humidity
		{
			get { return mHumidity; }
			set { mHumidity = value; }
		}

		/// <summary>
		/// Temperature in degrees Celsius.
		/// </summary>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TypeConverter(typeof(FormattedTemperatureTypeConverter))]
		[TemplateEngineSource(typeof(HumiditySensorData), cPropertyTemperature, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		public virtual double Temperature
		{
			get { return mTemperature; }
			set { mTemperature = value; }
		}

		#endregion
	}

	/// <summary>
	/// Union-subclass mapping: each HumiditySensorData row lives in its own table holding the
	/// inherited columns too.
	/// </summary>
	public class HumiditySensorDataMapping : NHibernate.Mapping.ByCode.Conformist.UnionSubclassMapping<HumiditySensorData>
	{
		public HumiditySensorDataMapping()
		{
			Table("HumiditySensorData");
			Property(x => x.Humidity);
			Property(x => x.Temperature);
		}
	}
}
