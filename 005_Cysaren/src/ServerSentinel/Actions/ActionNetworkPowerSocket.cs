/*
 * Describes a stored action that switches up to four outlets of a Netio230B power strip in one
 * call. Each outlet carries its own operation, and the device reference is persisted as a lazy
 * association while DeviceGuid carries it in XML. Message, host, port and result members inherited
 * from ActionTCP are hidden from the editor and from XML serialization. SetupInitialValues gives
 * the TCP defaults, and Execute reports socket errors as a failed result.
 */
using System;
using System.ComponentModel;
using System.Net.Sockets;
using NHibernate.Mapping.Attributes;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Configuration;
using Cysaren.ServerSentinel.Devices;
using Cysaren.DataModel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Text;

namespace Cysaren.ServerSentinel.Actions
{
	[JoinedSubclass(ExtendsType = typeof(ActionTCP))]
	[Key(Column="ActionTCP_Id")]
	[SentinelObject(HelpUrl = "Actions_NetworkPowerSocketControlling.html")]
	[TypeCategory(ActionCategory.Hardware)]
	[DataContract]
	public class ActionNetworkPowerSocket : ActionTCP, IProvideInitialSetup, IHasDevice<Netio230B>
	{
		/// <summary>
		/// Adds one line per outlet whose operation is not None, numbered 1 to 4. For example,
		/// outlet 1 set to one operation and outlet 3 to another gives two lines, labelled 1 and 3.
		/// Every line except outlet 4's ends with a newline.
		/// </summary>
		public override string ExecuteDescription {
			get {
				var str = new StringBuilder();
				if (PowerSocket1 != SwitchPowerOperations.None)
				{
					str.Append(ActionNetworkPowerSocketResources.String_ExecuteDescription.FormatString(PowerSocket1.GetDisplayName(), 1) + Environment.NewLine);
				}
				if (PowerSocket2 != SwitchPowerOperations.None)
				{
					str.Append(ActionNetworkPowerSocketResources.String_ExecuteDescription.FormatString(PowerSocket2.GetDisplayName(), 2) + Environment.NewLine);
				}
				if (PowerSocket3 != SwitchPowerOperations.None)
				{
					str.Append(ActionNetworkPowerSocketResources.String_ExecuteDescription.FormatString(PowerSocket3.GetDisplayName(), 3) + Environment.NewLine);
				}
				if (PowerSocket4 != SwitchPowerOperations.None)
				{
					str.Append(ActionNetworkPowerSocketResources.String_ExecuteDescription.FormatString(PowerSocket4.GetDisplayName(), 4));
				}

				return str.ToString();
			}
		}

		[Property]
		[DataMember]
		public virtual int InterruptDelay {
			// Persisted and serialized, with a default of 1 that SetupInitialValues sets again.
			get { return m_iInterruptDelay; }
			set { m_iInterruptDelay = value; }
		}
        private int m_iInterruptDelay = 1;

        [ManyToOne(Lazy = Laziness.Proxy)]
		[XmlIgnore]
		[DataMember]
		public virtual Netio230B Device
		{
			get { return m_Device; }
			// DeviceGuid is kept in step with the device: assigning null clears it, and any other
			// device copies its Guid.
			set
			{
				m_Device = value;
				DeviceGuid = value == null ? null : (Guid?)value.Guid;
			}
		}
		private Netio230B m_Device;

		/// <summary>
		/// XML carries the device as this Guid because Device itself is XmlIgnore. Setting it
		/// directly does not load or change Device.
		/// </summary>
		[XmlElement("Device")]
		[Browsable(false)]
		public virtual Guid? DeviceGuid
		{
			get;
			set;
		}

		/// <summary>
		/// This override and the three like it below only hide the inherited member. Visibility
		/// None keeps it out of the editor, XmlIgnore and a ShouldSerialize method returning false
		/// keep it out of the XML, and the value still lives in the base class.
		/// </summary>
		[XmlIgnore]
		[Visibility(Visibility.None)]
		public override string MessageTemplate
		{
			get { return base.MessageTemplate; }
			set { base.MessageTemplate = value; }
		}

		public override bool ShouldSerializeMessageTemplate ()
		{
			return false;
		}

		[XmlIgnore]
		[Visibility(Visibility.None)]
		public override bool FixedDefinedMessage
		{
			get { return base.FixedDefinedMessage; }
			set { base.FixedDefinedMessage = value; }
		}

		public override bool ShouldSerializeFixedDefinedMessage ()
		{
			return false;
		}

		[XmlIgnore]
		[Visibility(Visibility.None)]
		public override string Host
		{
			get { return base.Host; }
			set { base.Host = value; }
		}

		public override bool ShouldSerializeHost ()
		{
			return false;
		}

		[XmlIgnore]
		[Visibility(Visibility.None)]
		public override int Port
		{
			// The port stays usable through the base property even though it is hidden;
			// SetupInitialValues writes 1234 through it.
			get { return base.Port; }
			set { base.Port = value; }
		}

		public override bool ShouldSerializePort ()
		{
			return false;
		}

		/// <summary>
		/// The four outlet operations are stored as mapped enum columns. Execute passes all four to
		/// the device even when they are None; None only leaves an outlet out of
		/// ExecuteDescription.
		/// </summary>
		[Property(TypeType = typeof(SwitchPowerOperations))]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket1 { get; set; }

		[Property(TypeType = typeof(SwitchPowerOperations))]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket2 { get; set; }

		[Property(TypeType = typeof(SwitchPowerOperations))]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket3 { get; set; }

		[Property(TypeType = typeof(SwitchPowerOperations))]
		[TypeConverter(typeof(EnumLocalizationConverter))]
		[DataMember]
		public virtual SwitchPowerOperations PowerSocket4 { get; set; }

		/// <summary>
		/// Read-only override with no setter, hidden like the members above.
		/// </summary>
		[XmlIgnore]
		[Visibility(Visibility.None)]
		public override Jam.Utils.StringCollectionEx Result
		{
			get { return base.Result; }
		}

		public override bool ShouldSerializeResult ()
		{
			return false;
		}
		
		#region IActionWithResult Members

		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			try
			{
				// All four operations go to the device in a single call, in outlet order 1 to 4.
				Device.SetPortStatuses(PowerSocket1, PowerSocket2, PowerSocket3, PowerSocket4);
			}
			catch (SocketException e)
			{
				// Only socket errors become a failed result; any other exception leaves Execute
				// uncaught.
				return ActionResult.Failed(e);
			}
			return ActionResult.Successful();
		}

		#endregion

		#region IProvideInitialSetup Members

		public override void SetupInitialValues()
		{
			// The base defaults are applied first, so the four values below override them.
			base.SetupInitialValues();
			
			WaitForInput = false;
			Delay = 250;
			InterruptDelay = 1;
			Port = 1234;
		}

		#endregion
	}
}
