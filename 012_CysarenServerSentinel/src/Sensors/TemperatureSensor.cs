using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Globalization;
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
	/// Business-class for measuring the temperature with cleware usb devices.
	/// </summary>
	[JoinedSubclass( ExtendsType = typeof( Sensor ) )]
	[SensorEditor( typeof( EditSensorHardwareTemperature ) )]
	[SentinelObject( HelpUrl = "Sensors_USBTemperatureSensor.html" ) ]
	[Key( 1, Column = "Sensor_Id" )]
	[System.Runtime.Serialization.DataContract]
	[TypeCategory( SensorCategory.USB )]
	public class TemperatureSensor : Sensor, IHasDevice< ClewareTemperatureDevice >
	{
		#region Construction.
		/// <summary>
		/// Create a new instance of the <see cref="TemperatureSensor"/> class.
		/// </summary>
		public TemperatureSensor() { }
		#endregion //Construction.

		#region Properties.

		/// <summary>
		/// Gets or sets the clew USB device.
		/// </summary>
		/// <value>The clew USB device.</value>
		[ManyToOne( Lazy = Laziness.Proxy )]
		[System.Xml.Serialization.XmlIgnore]
		[System.Runtime.Serialization.DataMember]
		public virtual ClewareTemperatureDevice Device { get; set; }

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

		/// <inheritdoc/>
		public override CheckResult Check()
		{
			// check whether the serial number of the device is known.
			// until it is, device can not be evaluated.
			base.Check();

			// As with the humidity sensor, a missing device or a zero serial number returns an
			// unknown error before any read.
			if( ( Device == null ) || ( Device.SerialNumber == 0 ) ) {
				return new CheckResult( Properties.Resources.DevNotFoundMessage, SensorStatus.UNKNOWN );
			}

			// The flag is set before the data reset and depends on that reset not clearing it.
			SensorData.StatusFlag = SensorStatus.OK;

			ResetSensorData();
			// A null result here can come only from a sensor data type other than
			// TemperatureSensorData, and it fails on the read below.
			var v_SensorData = SensorData as TemperatureSensorData;

			try {
				v_SensorData.Temperature = Device.ReadTemperature();

				return new CheckResult( SensorStatus.OK );
			}
			catch( ClewareException e ) {
				return new CheckResult( e.Message, e, SensorStatus.ERROR );
			}
		}

		/// <inheritdoc/>
		public override SensorData CreateSensorData() { return new TemperatureSensorData(); }

		/// <inheritdoc/>
		public override Condition CreateDefaultCondition()
		{
			// This is the same default as the humidity sensor: mail when the temperature is
			// greater than the string value "30".
			var v_Relation = new ConditionRelation();
			v_Relation.PropertyName = "Temperature";
			v_Relation.Operator = ConditionOperator.GREATER;
			v_Relation.Value = "30";
			v_Relation.AssociatedActions.Add( Configuration.DefaultConfiguration.DefaultMailAction );

			v_Relation.Description = string.Format( System.Globalization.CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name );

			return v_Relation;
		}
	}
}
