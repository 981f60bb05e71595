using System;
using System.Text;
using System.Net;
using Briderix.Snmp.SimpleType;
using Briderix.Snmp.Trap1;
using Briderix.Snmp.Trap2;
using Briderix.Common;
using System.Collections.Generic;
using MibCompiler;


namespace Briderix.Snmp
{
#pragma warning disable 1591

	#region MessageBase
	/// <summary>
	/// The base class for an SNMP message.
	/// </summary>
	[Serializable]
	public abstract class MessageBase
	{
		/// <summary>
		/// If an exception was thrown when attempting to parse a response message, it will be here
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public DecodingException DecodingException { get { return Pdu == null ? null : Pdu.DecodingException; } }


		/// <summary>
		/// Base construction stamps the creation time and starts every message with no delivery
		/// status; ToString picks its time label from that status.
		/// </summary>
		internal MessageBase()
		{
			LicenseManager.CheckLicense(GetType());
			TimeStamp = DateTime.Now;
			DeliveryStatus = DeliveryStatus.None;
		}

		/// <summary>
		/// Creates a MessageBase instance based upon encoded message.  Child classes only.
		/// </summary>
		/// <param name="encodedMessage">SNMP message in encoded form.</param>
		/// <param name="origin">The sender of the message.</param>
		/// <param name="requestSecurity">If its an SNMP ver 3 message, this parameter is necessary to establish credentials for processing the response</param>
		/// <param name="entity">The SNMP entity that received this message.  Used for MibNodes definitions.</param>
		/// <returns>A MessageBase object that represents the SNMP message passed in.</returns>
		public static MessageBase Create(Segment encodedMessage, System.Net.IPEndPoint origin, Security requestSecurity, SnmpBase entity)
		{
			if (origin == null)
				throw new ArgumentNullException("origin", "origin must not be null");

			int offset = 0; // Must be zero at the begining!!

			// The whole datagram is parsed as one outer sequence: version at index 0, then
			// community and PDU for v1/v2c, or the v3 security fields.
			Sequence message = new Sequence(encodedMessage.Buffer, ref offset, entity.Mib);
			SnmpVersion version = (SnmpVersion)(int)((Integer)message[0]).Value;

			PduSequence pdu;
			Security security = new Security();

			string cmty;

			if (version == SnmpVersion.Three)
			{
				// For v3, the security object decodes the rest of the message and exposes the PDU
				// through security.Pdu; the community is left empty.
				security.DecodeMessage(message, encodedMessage.Buffer, encodedMessage.Count, origin, requestSecurity, entity);

				// When v3 decoding yields no PDU, a RequestMessage is returned that carries only
				// security, origin, version and a copy of the raw bytes.
				if (security.Pdu == null)
				{
					RequestMessage request = new RequestMessage();
					request.Security = security;
					request.Origin = origin;
					request.Version = version;

					// Only Count bytes from Offset are kept, so the caller's segment buffer is not
					// held by the message.
					request.encodedBytes = new byte[encodedMessage.Count];
					Array.Copy(encodedMessage.Buffer, encodedMessage.Offset, request.encodedBytes, 0, encodedMessage.Count);
					return request;
				}
				pdu = security.Pdu;
				cmty = String.Empty;
			}
			else
			{
				pdu = (PduSequence)message[2];
				byte[] cmtyBytes = ((OctetString)message[1]).Value;
				// The community bytes are turned into text with the platform default code page.
				cmty = System.Text.Encoding.Default.GetString(cmtyBytes, 0, cmtyBytes.Length);
			}



			StandardMessage response = null;

			// A tag not listed here leaves response null, and Create then returns null.
			switch (pdu.TagByte)
			{
				case TagByte.Get:
					response = new GetMessage(((Integer)pdu[0]).Value);
					break;

				case TagByte.GetNext:
					response = new GetNextMessage(((Integer)pdu[0]).Value);
					break;

				case TagByte.Response:
					response = new ResponseMessage();
					break;

				case TagByte.Set:
					response = new SetMessage(((Integer)pdu[0]).Value);
					break;

				// The v1 trap PDU layout is: enterprise, agent address, generic trap, specific
				// trap, time stamp, varbinds.
				case TagByte.Trap:
					Trap1Message trapV1 = null;
					int generic = ((Integer)pdu[2]).Value;
					int specific = ((Integer)pdu[3]).Value;
					string enterprise = ((Id)pdu[0]).ToString();
					long timeTicks = ((UIntegerBase)pdu[4]).Value;
					// Only specific 0 with generic 0 to 5 maps to a named subclass; every other
					// pair becomes a plain Trap1Message.
					if (specific == 0)
					{
						if (generic == 0)
							trapV1 = new Trap1.coldStart(enterprise, timeTicks);
						else if (1 == generic)
							trapV1 = new Trap1.warmStart(enterprise, timeTicks);
						else if (2 == generic)
							trapV1 = new Trap1.linkDown(enterprise, timeTicks);
						else if (3 == generic)
							trapV1 = new Trap1.linkUp(enterprise, timeTicks);
						else if (4 == generic)
							trapV1 = new Trap1.authenticationFailure(enterprise, timeTicks);
						else if (5 == generic)
							trapV1 = new Trap1.egpNeighborLoss(enterprise, timeTicks);
					}

					if (trapV1 == null)
						trapV1 = new Trap1Message(generic, specific, enterprise, timeTicks);

					trapV1.Community = cmty;
					trapV1.AgentAddress = pdu[1].ToString();
					// Replaces the time stamp element built from timeTicks with a copy of the
					// received one.
					trapV1.Pdu[4] = pdu[4].CopyTagged();
					trapV1.Variables = (VariableCollection)pdu[5];
					trapV1.Origin = origin;
					trapV1.encodedBytes = new byte[encodedMessage.Count];
					Array.Copy(encodedMessage.Buffer, encodedMessage.Offset, trapV1.encodedBytes, 0, encodedMessage.Count);
					// Returns here and skips the common block below, so this message keeps the PDU
					// it built itself and only the fields set above come from the wire.
					return trapV1;

				case TagByte.GetBulk:
					response = new GetBulkMessage(((Integer)pdu[0]).Value);
					break;

				case TagByte.Inform:
					response = new InformMessage(((Integer)pdu[0]).Value);
					break;

				case TagByte.Trap2:
					// Remove the packet elements that signify uniqueness, they are extracted from
					// the first two varbinds of the varbind collection according to the spec

					VariableCollection varbind = pdu[3] as VariableCollection;

					// Stays 0 when the first varbind is not an unsigned integer type.
					long timeTicks2 = 0;
					if (varbind[0].Value is UIntegerBase)
						timeTicks2 = (varbind[0].Value as UIntegerBase).Value;

					// At least two varbinds are required here; with fewer, the indexing throws.
					string oid = varbind[1].Value.ToString();
					// Only these three OIDs map to subclasses; any other OID becomes a
					// Trap2Message with an empty description.
					if (oid == "1.3.6.1.6.3.1.1.5.1")
						response = new Trap2.coldStart(timeTicks2);
					else if (oid == "1.3.6.1.6.3.1.1.5.2")
						response = new Trap2.warmStart(timeTicks2);
					else if (oid == "1.3.6.1.6.3.1.1.5.5")
						response = new Trap2.authenticationFailure(timeTicks2);
					else
						response = new Trap2Message(oid, String.Empty, timeTicks2);

					// Removing index 0 twice drops sysUpTime and then the trap OID, which has
					// shifted to index 0. Trap2Message.Encode inserts both again before encoding.
					varbind.Remove(varbind[0]);
					varbind.Remove(varbind[0]);

					break;

				case TagByte.Report:
					response = new ReportMessage();
					break;

			}

			if (response != null)
			{
				response.Security = security;
				response.Version = version;
				response.Pdu = pdu;
				response.Community = cmty;
				response.Origin = origin;
				// The raw bytes are copied so EncodedMessage returns exactly what was received.
				response.encodedBytes = new byte[encodedMessage.Count];
				Array.Copy(encodedMessage.Buffer, encodedMessage.Offset, response.encodedBytes, 0, encodedMessage.Count);
			}

			return response;
		}

		/// <summary>
		/// Converts the MessageBase instance values to an encoded array of bytes
		/// </summary>
		/// <returns>An array of bytes</returns>
		public virtual byte[] Encode()
		{
			// The v1/v2c wire layout is a sequence of version integer, community string and PDU.
			// Any other version returns an empty array and leaves encodedBytes untouched.
			switch (Version)
			{
				case SnmpVersion.One:
				case SnmpVersion.Two:
					Sequence s = new Sequence();
					s.Items.Add(new Integer((int)Version));
					s.Items.Add(new OctetString(Community));
					s.Items.Add(Pdu);
					encodedBytes = s.Encode();

					return encodedBytes;
				default:
					return new byte[0];
			}

		}


		/// <summary>The Endpoint that this message came from.</summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Net.IPEndPoint Origin { get; set; }

		/// <summary>The Endpoint that this message SHOULD be sent to.</summary>
		[System.Xml.Serialization.XmlIgnore] 
		public System.Net.IPEndPoint Destination { get; set; }

		/// <summary>	The time the message was created, or if received, when it was received.</summary>
		public System.DateTime TimeStamp { get; set; }

		/// <summary>
		/// A tag object for the consuming application to make use of however it needs to, and the calling app is responsible for the maintainance of this object.
		/// </summary>
		public object Tag;

		/// <summary>An object that indicates message delivert status</summary>
		public DeliveryStatus DeliveryStatus { get; set; }

		/// <summary>
		/// Text Information about the contents of the message in human-readable format for debugging
		/// </summary>
		public override string ToString()
		{
			StringBuilder message = new StringBuilder();
			message.Append("Message Type: " + GetType().Name);

			// The report type goes on the same line as the type name.
			if (this is ReportMessage)
				message.AppendLine(" (" + ((ReportMessage)this).Type + ")");
			else
				message.AppendLine();

			if (this is GetBulkMessage)
			{
				message.AppendLine("Non-repeaters: " + ((GetBulkMessage)this).NonRepeaters);
				// Repeaters are every variable past the non-repeaters, e.g. 5 variables with 2
				// non-repeaters gives 3.
				message.AppendLine("Repeaters:     " + (Variables.Count - ((GetBulkMessage)this).NonRepeaters));
				message.AppendLine("Reps (rows):   " + ((GetBulkMessage)this).Repetitions);
			}

			if (DeliveryStatus == DeliveryStatus.None)
				message.AppendLine("Time Created: " + TimeStamp);
			else if (DeliveryStatus == Snmp.DeliveryStatus.Received)
				message.AppendLine("Time Received: " + TimeStamp);
			else
				message.AppendLine("Time Sent: " + TimeStamp);

			message.AppendLine("SNMP Version: " + Version);
			if (Origin != null)
				message.AppendLine("Origin Address/Port: " + Origin);

			if (Destination != null)
				message.AppendLine("Destination Address/Port: " + Destination);

			message.AppendLine("Community: " + Community);
			if (this is StandardMessage)
			{
				message.AppendLine("Id: " + ((StandardMessage)this).Id);

				// The v3 block reads Security.User, so a v3 message needs a user set before it can
				// be printed.
				if (Version == SnmpVersion.Three)
				{

					message.AppendLine("Version 3 Security:");
					message.AppendLine("    Packet Engine Id: " + Security.ToHexString(((StandardMessage)this).Security.EngineId));
					message.AppendLine("    Packet Engine Time: " + ((StandardMessage)this).Security.EngineTime);
					message.AppendLine("    Packet Engine Boots: " + ((StandardMessage)this).Security.EngineBoots);
					message.AppendLine("    Packet Security Level: " + ((StandardMessage)this).Security.Level);
					message.AppendLine("    Username: " + ((StandardMessage)this).Security.User.Name);
					message.AppendLine("    AuthenticationProtocol: " + ((StandardMessage)this).Security.User.AuthenticationProtocol);
					message.AppendLine("    PrivacyProtocol: " + ((StandardMessage)this).Security.User.PrivacyProtocol);
				}
			}

			if (Variables.Count > 0)
				message.AppendLine("Variable IIDs and Values:");

			foreach (Variable v in Variables)
				message.AppendLine("    " + v.ToString());

			return message.ToString();

		}

		/// <summary>Returns the encoded message</summary>
		public byte[] EncodedMessage { get { return encodedBytes; } }


		/// <summary>An internal field for the underlying array that is returned by the Encode() method</summary>
		internal byte[] encodedBytes;

		/// <summary>
		/// The PDU object for this message.
		/// </summary>
		internal PduSequence Pdu;


		/// <summary>The list of variables, stored in the PDU</summary>
		public virtual VariableCollection Variables
		{
			// Variables live at PDU index 3. The getter gives null when there is no PDU; the
			// setter needs one.
			get { return Pdu == null ? null : (VariableCollection)Pdu[3]; }
			set { Pdu[3] = value; }
		}

		/// <summary>The version of this message</summary>
		public SnmpVersion Version
		{
			get { return version; }
			set
			{
				// Version 1 is rejected for GetBulk, Trap2 and Inform; versions 2 and 3 are
				// rejected for Trap1. Other values are stored unchecked.
				switch (value)
				{
					case SnmpVersion.One:
						if (this is GetBulkMessage || this is Trap2Message || this is InformMessage)
							throw new ArgumentException("SnmpVersion.One cannot be specified for this message.");
						break;

					case SnmpVersion.Three:
					case SnmpVersion.Two:
						if (this is Trap1Message)
							throw new ArgumentException("Trap1Message.Version must be SnmpVersion.One.");

						break;

				}
				version = value;
			}
		} SnmpVersion version;

		/// <summary>
		/// A human readable string that acts as a password, but not lock out the other party from the information.  Without a community string, the other party will not be allowed to even see the message.
		/// </summary>
		public string Community = "public";

	} // End Message class ................................
	#endregion

	#region StandardMessage
	/// <summary>
	/// A class representing a Standard SNMP messages, which subclasses MessageBase
	/// </summary>
	[Serializable]
	public abstract class StandardMessage : MessageBase
	{
		#region Constants

		/// <summary>
		/// sysUpTime, sent as the first varbind of a v2 trap.
		/// </summary>
		internal const string SysUpTimeOid = "1.3.6.1.2.1.1.3";


		internal readonly MibNode SysUpTimeNode = new MibNode(Usage.Object, SysUpTimeOid, "TimeTicks", Access.ReadOnly, Status.Mandatory, "The time (in hundredths of a second) since the network management portion of the system was last re-initialized.", "sysUpTime", typeof(TimeTicks), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "RFC1213-MIB", "TimeTicks", string.Empty);

		/// <summary>
		/// snmpTrapOID, sent as the second varbind of a v2 trap.
		/// </summary>
		internal readonly MibNode TrapOidNode = new MibNode(Usage.Object, "1.3.6.1.6.3.1.1.4.1", "OBJECT IDENTIFIER", Access.AccessibleForNotify, Status.Current, "The authoritative identification of the notification currently being sent. This variable occurs as the second varbind in every SNMPv2-Trap-PDU and InformRequest-PDU.", "snmpTrapOID", typeof(Id), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, "RFC1213-MIB", "OBJECT IDENTIFIER", string.Empty);


		#endregion

		/// <summary>
		/// The PDU layout is request id, two integer fields, then the varbind list at index 3,
		/// which Variables relies on. TagByte is read here during base construction, so an override
		/// must not depend on fields of the derived class.
		/// </summary>
		internal StandardMessage() : base()
		{
			Pdu = new PduSequence(TagByte);

			Pdu.Add(new Integer(0));
			Pdu.Add(new Integer(0));
			Pdu.Add(new Integer(0));
			Pdu.Add(new VariableCollection());
			Security = new Security();
		}

		/// <summary>
		/// Encode the current message - this is used by a TsnmpEntity non-publically.
		/// </summary>
		/// <returns>Returns an encoded array of bytes from this message, so that it may be sent t SnmpEntity.Send - DO NO TCALL THIS METHOD TO SEND A MESSAGE, USE SnmpEntity.Send instead.</returns>
		public override byte[] Encode()
		{
			// The time stamp is reset on every Encode, so it shows the last send time.
			TimeStamp = DateTime.Now;

			switch (Version)
			{
				case SnmpVersion.One:
				case SnmpVersion.Two:
					return base.Encode();

				case SnmpVersion.Three:
					// For v3, the security object encodes the whole message around the PDU; the
					// flag tells it whether this is a RequestMessage.
					Security.Pdu = Pdu;
					encodedBytes = Security.EncodeMessage(this is RequestMessage);
					return encodedBytes;

				default:
					return new byte[0];
			}

		}

		/// <summary>The TagByte for the messahe, used for encoding PDU</summary>
		internal virtual TagByte TagByte { get { return TagByte.Uninitialized; } }

		/// <summary>SNMP v3 Security object, if applicable</summary>
		public Security Security;


		/// <summary>The Id for this SNMP message</summary>
		public int Id
		{
			get
			{
				// Id reads as 0 when there is no PDU; the setter needs one.
				if (Pdu == null)
					return 0;

				return ((Integer)Pdu[0]).Value;
			}
			set
			{
				Pdu[0] = new Integer(value);
			}
		}
	}
	#endregion

#pragma warning restore 1591

}
