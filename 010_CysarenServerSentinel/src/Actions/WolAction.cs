/*
 * Broadcasts a Wake-on-LAN magic packet over UDP when the action runs, using the persisted
 * MacAddress and Port. Execute runs the base action first, sends the packet, then returns the base
 * result, and turns a SocketException into a failed result.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using NHibernate.Linq;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Actions
{
	[JoinedSubclass(ExtendsType = typeof(Action))]
	[Key(Column = "Action_Id")]
	[SentinelObject(HelpUrl = "Actions_WoL.html")]
	[TypeCategory(ActionCategory.Network)]
	[DataContract]
	public class WolAction : Action
	{
		private int m_port;
		private string m_macAddress;

		[Property]
		[DefaultValue(7)]
		[DataMember]
		public virtual int Port
		{
			get { return m_port; }
			set { m_port = value; }
		}

		[Property]
		[DataMember]
		public virtual string MacAddress
		{
			get { return m_macAddress; }
			set { m_macAddress = value; }
		}

		public WolAction()
		{
			// Keeps the constructor default in step with the DefaultValue attribute on Port.
			m_port = 7;
		}

		public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
		{
			try
			{
				ActionResult retVal = base.Execute(pSensor, pActionCondition);
				using (UdpClient sender = new UdpClient())
				{
					// Sending to the broadcast address needs this socket option.
					sender.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
					sender.Connect(IPAddress.Broadcast, Port);
					int idx = 6;
					// Six 0xff bytes, then the MAC repeated sixteen times: 17 * 6 = 102 bytes, and
					// idx starts just past the prefix.
					byte[] packet = new byte[17 * 6];
					// A value such as 00-1A-2B-3C-4D-5E splits into six hex strings, each parsed
					// to one byte.
					string[] macDigits = MacAddress.Split('-');
					Enumerable.Range(0, 6).ForEach(i => packet[i] = 0xff);
					for (int i = 0; i < 16; i++)
					{
						for (int x = 0; x < macDigits.Length; x++)
						{
							packet[idx++] = byte.Parse(macDigits[x], NumberStyles.HexNumber, CultureInfo.InvariantCulture);
						}
					}
					sender.Send(packet, packet.Length);
				}
				return retVal;
			}
			catch (SocketException ex)
			{
				return ActionResult.Failed(ex);
			}
		}
	}
}
