using System;
using System.Text;

namespace Briderix.Snmp
{
#pragma warning disable 1591

	// Trap2Message Class ..............................................
	//
	/// <summary>
	/// A Trap2Message is a notification sent from an entity to a notification
	/// receiver to inform it of an asynchronous event.
	/// </summary>
	[Serializable]
	public class Trap2Message : StandardMessage
	{
		internal override TagByte TagByte { get { return TagByte.Trap2; } }

		/// <summary>
		/// Constructor
		/// </summary>
		public Trap2Message() { }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="oid">Specifies the SNMP OID this trap pertains to</param>
		/// <param name="description">Describes the reason for the trap - its not standard, but helps developers to understand what's going on</param>
		/// <param name="sysUpTime">The number of 1/100ths of a second since the repoting entity was last initialized.</param>
		public Trap2Message(string oid, string description, long sysUpTime)
		{
			// Version is set to 2 here because the setter rejects version 1 for this type.
			Version = SnmpVersion.Two;
			Oid = oid;
			Description = description;
			SysUpTime = sysUpTime;

		}

		/// <summary>The SNMP OID that this trap is all about</summary>
		public string Oid { get; set; }


		/// <summary>The number of 1/100ths of a second since the sending entity was last initialized</summary>
		public long SysUpTime { get; set; }

		/// <summary>Human-readable message: NOT STANDARD, may be useful for developers</summary>
		public string Description;

		/// <summary>
		/// Encodes the trap, with the uptime and trap OID as the first two varbinds
		/// </summary>
		/// <returns>The encoded message</returns>
		public override byte[] Encode()
		{
			// Variables does not hold sysUpTime or the trap OID. They are added only for the time
			// of encoding, so the list the caller sees stays the same.
			byte[] b;
			try
			{
				// Set these two variables into the column. They are normally part of the
				// outer part of the PDU (actually varbinds 1 & 2 of the column
				Variables.Insert(0, new Variable(TrapOidNode, Oid));
				// Inserted after the OID, both at index 0, which gives the order sysUpTime,
				// snmpTrapOID, then payload. MessageBase.Create strips this same order.
				Variables.Insert(0, new Variable(SysUpTimeNode, SysUpTime.ToString()));
				b = base.Encode();
			}
			finally
			{
				// Remove the extra varbinds
				Variables.Remove(Variables[0]);
				Variables.Remove(Variables[0]);
			}
			return b;
		}
		/// <summary>
		/// Textual debug data
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(base.ToString());
			sb.AppendLine("Description:" + Description);
			sb.AppendLine("SysUpTime: " + SysUpTime);
			sb.AppendLine("OID: " + Oid);
			return sb.ToString();

		}
	} // End Trap Class.........................................................

	namespace Trap2
	{
		/// <summary>
		/// A "ColdStart" Trap, generated when a device is re-initialized and the device's
		/// settings may have been changed.
		/// </summary>
		public class coldStart : Trap2Message
		{
			/// <summary>
			/// Create maps this OID to this class; the same holds for the other subclasses.
			/// </summary>
			public const string OidConst = "1.3.6.1.6.3.1.1.5.1";
			/// <summary>
			/// Contructor
			/// </summary>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public coldStart(long sysUpTime) : base(OidConst, "A coldStart trap signifies that the SNMP entity, supporting a notification originator application, is reinitializing itself and that its configuration may have been altered.", sysUpTime) { }
		}


		/// <summary>
		/// A "WarmStart" Trap, generated when a device is re-initialized and the device's
		/// settings are not changed.
		/// </summary>
		public class warmStart : Trap2Message
		{
			public const string OidConst = "1.3.6.1.6.3.1.1.5.2";
			/// <summary>
			/// Contructor
			/// </summary>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public warmStart(long sysUpTime) : base(OidConst, "A warmStart trap signifies that the SNMP entity, supporting a notification originator application, is reinitializing itself such that its configuration is unaltered.", sysUpTime) { }
		}


		/// <summary>
		/// An "AuthenticationFailuer" Trap, generated when a device receives bad authentication information in a request.
		/// </summary>
		public class authenticationFailure : Trap2Message
		{
			public const string OidConst = "1.3.6.1.6.3.1.1.5.5";
			/// <summary>
			/// Contructor
			/// </summary>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public authenticationFailure(long sysUpTime) : base("1.3.6.1.6.3.1.1.5.5", "An authenticationFailure trap signifies that the SNMP entity has received a protocol message that is not properly authenticated. While all implementations of SNMP entities MAY be capable of generating this trap, the snmpEnableAuthenTraps object indicates whether this trap will be generated.", sysUpTime) { }
		}

	} // End Trap2 Namespace 


#pragma warning restore 1591

} 
