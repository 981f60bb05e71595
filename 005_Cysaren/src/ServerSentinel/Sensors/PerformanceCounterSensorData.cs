using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Persistent class that represents the data read from a performance counter
	/// </summary>
	[Serializable]
	[DataContract]
	public class PerformanceCounterSensorData
		: SensorData
	{
		#region Public Constants
		/// <summary>
		/// This property represents the value read from the performance counter
		/// </summary>
		private const string cPropertyResult = "Result";
		#endregion

		#region Fields
		/// <summary>
		/// Stores the counter reading as a double, so fractional values are kept as read.
		/// </summary>
		private double aResult;
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the value read from the performance counter
		/// </summary>
		[DataMember]
		[ImportantProperty]
		[ReadOnly(true)]
		[TemplateEngineSource(typeof(PerformanceCounterSensorData), cPropertyResult, "TemplateEngine_Group_SensorData")]
		[TemplateEngineToolStripIcon("book16")]
		[TypeConverter(typeof(FormattedNumberTypeConverter))]
		public virtual double Result
		{
			get { return aResult; }
			set { aResult = value; }
		}
		#endregion
	}
}
