using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Sensors;
using Cysaren.ExtensionMethods;
using Jam.Forms;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Cleware;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Device;
using Cysaren.ServerSentinel.Group;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;
using SentinelObjectAttribute = Cysaren.DataModel.Attributes.SentinelObjectAttribute;
using SensorEditorAttribute = Cysaren.DataModel.Attributes.SensorEditorAttribute;

namespace Cysaren.ServerSentinel.Sensors
{
	/// <summary>
	/// Business-class for measuring the contact-state of a cleware usb device.
	/// </summary>
	[JoinedSubclass( ExtendsType = typeof( Sensor ) )]
	[SensorEditor( typeof( SensorControls.EditContactSensor ) )]
	[SentinelObject( HelpUrl = "Sensors_USBContactSensor.html" ) ]
	[Key( 1, Column = "Sensor_Id" )]
	[System.Runtime.Serialization.DataContract]
	[TypeCategory( Group.SensorCategory.USB )]
	public class ContactSensor : Sensor, IHasDevice< IClewareContactDevice >
	{
		#region Properties.
		/// <summary>
		/// Column name for the stored aggregation mode, which is kept as an integer index and not
		/// as the enum.
		/// </summary>
		private const string ColumnAggregationMode = "AggregationMode";
		private int myAggregationModeIndex;

		/// <summary>
		/// Gets or sets the aggregation mode.
		/// </summary>
		/// <value>The aggregation mode.</value>
		[TemplateEngineSource( typeof( ContactSensor ), nameof( AggregationMode ), TemplateEngineClassification.Sensor )]
		[System.Runtime.Serialization.DataMember]
		public virtual AggregationMode AggregationMode { get => (AggregationMode)AggregationModeIndex; set => AggregationModeIndex = (Int32)value; }

		/// <summary>
		/// Gets or sets the aggregation mode index.
		/// </summary>
		/// <remarks>This property is intended for internal use only.</remarks>
		/// <value>The aggregation mode index.</value>
		[Property( Name = ColumnAggregationMode )]
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.ReadOnly( true )]
		[System.Runtime.Serialization.DataMember]
		public virtual Int32 AggregationModeIndex { get => myAggregationModeIndex; set => myAggregationModeIndex = value; }

		private const string ColumnContactPort = "ContactPort";
		private int myContactPort;

		/// <summary>
		/// Gets or sets the contact port.
		/// </summary>
		/// <value>The contact port.</value>
		[Property]
		[TemplateEngineSource( typeof( ContactSensor ), nameof( ContactPort ), TemplateEngineClassification.Sensor )]
		[System.Runtime.Serialization.DataMember]
		public virtual Int32 ContactPort { get => myContactPort; set => myContactPort = value; }

		/// <summary>
		/// Gets or sets the clew usb device.
		/// </summary>
		/// <value>The clew usb device.</value>
		[XmlIgnore]
		[System.Runtime.Serialization.DataMember]
		public virtual IClewareContactDevice Device { get => myDevice; set { myDevice = value; DeviceGuid = value == null ? (Guid?)null : ( (IGuid)value ).Guid; } }

		/// <summary>
		/// Persistence maps the concrete base type here, because the public Device property is an
		/// interface; assigning a value that is not an IClewareContactDevice clears Device.
		/// </summary>
		[ManyToOne( Lazy = Laziness.Proxy, Column = "Device" )]
		[System.Xml.Serialization.XmlIgnore]
		protected virtual ClewareDeviceBase DeviceInternal { get => Device as ClewareDeviceBase; set => Device = value as IClewareContactDevice; }
		private IClewareContactDevice myDevice;

		/// <summary>
		/// Gets or sets the identifier of the associated device.
		/// </summary>
		/// <remarks>This property is intended for interal use only.</remarks>
		/// <value>The identifier of the associated device, or <see langword="null"/> if no device is associated.</value>
		[System.Xml.Serialization.XmlElement( "Device" )]
		[System.ComponentModel.Browsable( false )]
		public virtual Guid? DeviceGuid { get => mySerialNumber; set => mySerialNumber = value; }
		private Guid? mySerialNumber;

		#endregion //Properties.

		#region Methods.
		/// <summary>
		/// Reads the contact state of the associated device.
		/// </summary>
		/// <returns>
		/// The result of the check.
		/// </returns>
		public override CheckResult Check()
		{
			// Here the data is reset before the device check, unlike the other USB sensors, so a
			// missing device still leaves the data reset.
			ResetSensorData();

			if( ( Device == null ) || ( Device.SerialNumber == 0 ) ) {
				return new CheckResult( Properties.Resources.DevNotFoundMessage, SensorStatus.UNKNOWN );
			}

			var v_Data = SensorData as ContactSensorData;

			// The status starts as Unknown, so a failed read or an unmatched aggregation mode
			// leaves Unknown in the data.
			v_Data.ContactStatus = ContactStatusEnumeration.Unknown;

			try {
				if( Device is ClewareContactDevice v_Base ) {
					// A closed contact maps to True and an open one to False.
					v_Data.ContactStatus = v_Base.ReadState() == ContactState.Closed ? ContactStatusEnumeration.True : ContactStatusEnumeration.False;
					return new CheckResult( SensorStatus.OK );
				}

				if( Device is ClewareIO16Device v_16 ) {
					switch( AggregationMode ) {
						case AggregationMode.NONE:
							// The ContactPort integer is cast straight to ContactId with no range
							// check.
							v_Data.ContactStatus = v_16.ReadState( (ContactId)ContactPort ) == ContactState.Closed ?
								ContactStatusEnumeration.True
								: ContactStatusEnumeration.False;
							break;

						case AggregationMode.AND:
							// AND is True only when every input reads true; an empty BitArray
							// gives True.
							System.Collections.BitArray v_StatusAnd = v_16.ReadStates();

							v_Data.ContactStatus = v_StatusAnd.Cast<bool>().Any( _As => _As == false ) ?
								ContactStatusEnumeration.False
								: ContactStatusEnumeration.True;
							break;

						case AggregationMode.OR:
							// OR is True when at least one input is true; an empty BitArray gives
							// False.
							System.Collections.BitArray v_StatusOr = v_16.ReadStates();

							v_Data.ContactStatus = v_StatusOr.Cast<bool>().Any( _As => _As == true ) ?
								ContactStatusEnumeration.True
								: ContactStatusEnumeration.False;
							break;
					}
					return new CheckResult( SensorStatus.OK );
				}

				// Any other device implementing IClewareContactDevice is rejected as an error.
				return new CheckResult( "Invalid device.", SensorStatus.ERROR );
			}
			catch( ClewareException e ) {
				return new CheckResult( e.Message, e, SensorStatus.ERROR );
			}
		}

		/// <summary>
		/// Creates the default condition.
		/// </summary>
		/// <returns>The default condition.</returns>
		public override Condition CreateDefaultCondition()
		{
			// By default an alert is raised when the contact status equals True, that is, when the
			// contact is closed.
			var v_Relation = new ConditionRelation();
			v_Relation.PropertyName = nameof( ContactSensorData.ContactStatus );
			v_Relation.Operator = ConditionOperator.EQUAL;
			// The value is compared as the enum member's name string.
			v_Relation.Value = ContactStatusEnumeration.True.ToString();

			v_Relation.AssociatedActions.Add( Configuration.DefaultConfiguration.DefaultMailAction );

			v_Relation.Description = String.Format( CultureInfo.CurrentCulture, Condition.DefaultConditionDescription, Name, GetType().Name );

			return v_Relation;
		}

		/// <summary>
		/// Creates a new sensor data object.
		/// </summary>
		/// <returns>
		/// A new sensor data object.
		/// </returns>
		public override SensorData CreateSensorData() { return new ContactSensorData(); }
		#endregion //Methods.
	}
}
