using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Jam.Forms;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SensorControls;
using NHibernate.Mapping.Attributes;
using SentinelObjectAttribute = Cysaren.DataModel.Attributes.SentinelObjectAttribute;
using SensorEditorAttribute = Cysaren.DataModel.Attributes.SensorEditorAttribute;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Business-class for measuring the humidity and temperature with cleware usb devices.
	/// </summary>
	[JoinedSubclass( ExtendsType = typeof( Sensor ) )]
	[SensorEditor( typeof( EditSensorHardwareHumidity ) )]
	[SentinelObject( HelpUrl = "Sensors_USBHumidityTemperatureSensor.html" ) ]
	[Key( 1, Column = "Sensor_Id" )]
	[System.Runtime.Serialization.DataContract]
	[TypeCategory( SensorCategory.USB )]
	public class HumiditySensor : Sensor, IHasDevice< ClewareHumidityDevice >
	{
		#region Construction.
		/// <summary>
		/// Create a new instance of the <see cref="HumiditySensor"/> class.
		/// </summary>
		public HumiditySensor() { }
		#endregion //Construction.

		#region Properties.

		/// <summary>
		/// Gets or sets the clew USB device.
		/// </summary>
		/// <value>The clew USB device.</value>
		[ManyToOne( Lazy = Laziness.Proxy )]
		[System.Xml.Serialization.XmlIgnore]
		[System.Runtime.Serialization.DataMember]
		public virtual ClewareHumidityDevice Device { get; set; }

		/// <summary>
		/// Gets or sets the identifier of the associated device.
		/// </summary>
		/// <remarks>This property is intended for interal use only.</remarks>
		/// <value>The identifier of the associated device, or <see langword="null"/> if no device is associated.</value>
		[System.Xml.Serialization.XmlElement( "Device" )]
		[System.ComponentModel.Browsable( false )]
		public virtual Guid? DeviceGuid { get; set; }

		/// <summary>
		/// Gets the settings hints for UI code.
		/// </summary>
		/// <value>The settings hints to be displayed e.g: in tooltips, property descriptions.</value>
		[System.ComponentModel.Browsable( false )]
		public override IEnumerable< string > SettingsHints => s_SettingsHints;

		private string[] s_SettingsHints = new string[ 0 ];
		#endregion //Properties.

		/// <summary>
		/// Reads humidity and temperature from the associated device.
		/// </summary>
		/// <returns>
		/// The result of the check.
		/// </returns>
		public override CheckResult Check()
		{
			// check whether the serial number of the device is known.
			// until it is, device can not be evaluated.
			base.Check();

			// A serial number of zero counts as a device that has not been found yet, so no read
			// is attempted.
			if( ( Device == null ) || ( Device.SerialNumber == 0 ) ) {
				// An absent device is reported as an unknown error, not an error, and the sensor
				// data is left untouched.
				return new CheckResult( Properties.Resources.DevNotFoundMessage, SensorStatus.UNKNOWN );
			}

			// The status flag is set before the reset, so the reset must leave it in place for it
			// to survive into the result.
			SensorData.StatusFlag = SensorStatus.OK;

			ResetSensorData();
			// The cast relies on CreateSensorData always returning a HumiditySensorData; any other
			// type gives null here and a NullReferenceException on the reads below.
			var v_SensorData = SensorData as HumiditySensorData;

			try {
				// Humidity is read before temperature; if the humidity read throws, the
				// temperature is not read and keeps its reset value.
				v_SensorData.Humidity = Device.ReadHumidity();
				v_SensorData.Temperature = Device.ReadTemperature();

				return new CheckResult( SensorStatus.OK );
			}
			catch( ClewareException e ) {
				return new CheckResult( e.Message, e, SensorStatus.ERROR );
			}
		}

		/// <inheritdoc />
		public override Condition CreateDefaultCondition()
		{
			// The default condition sends the default mail action when the temperature goes above
			// 30, for example at a reading of 30.5.
			var v_Relation = new ConditionRelation();
			v_Relation.PropertyName = "Temperature";
			v_Relation.Operator = ConditionOperator.GREATER;
			// The threshold is kept as the string "30", not a number, and the property name must
			// match the sensor data property.
			v_Relation.Value = "30";
			v_Relation.AssociatedActions.Add( Configuration.DefaultConfiguration.DefaultMailAction );

			v_Relation.Description = string.Format( System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name );

			return v_Relation;
		}

		/// <summary>
		/// Creates a new sensor data object.
		/// </summary>
		/// <returns>
		/// A new sensor data object.
		/// </returns>
		public override SensorData CreateSensorData() { return new HumiditySensorData(); }

	}
}
