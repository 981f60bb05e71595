using System;
using System.Text;

namespace Briderix.Snmp {
	
	/// <summary>
	/// An SNMPv1 Trap message.
	/// </summary>
	[Serializable]
	public class Trap1Message : MessageBase {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Trap1Message"/> class.
		/// </summary>
		public Trap1Message () {
			// The field order here fixes the indexes that the properties use: enterprise at 0,
			// agent address at 1, generic trap at 2, specific trap at 3, uptime at 4 and variables
			// at 5.
			this.Pdu = new MibCompiler.PduSequence (Briderix.Snmp.TagByte.Trap);
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Id ());
			// The agent address starts out as the unspecified address until a caller sets
			// AgentAddress.
			this.Pdu.Add (new Briderix.Snmp.SimpleType.IpAddress ("0.0.0.0"));
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Integer ());
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Integer ());
			this.Pdu.Add (new Briderix.Snmp.SimpleType.TimeTicks ());
			this.Pdu.Add (new VariableCollection ());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Trap1Message"/> class.
		/// </summary>
		/// <param name="genericTrap">
		/// The generic trap that should be included in the message,
		/// e.g. <see cref="StandardTrap.EnterpriseSpecific"/>.</param>
		/// <param name="specificTrap">
		/// The specific trap that should be included in the message.</param>
		/// <param name="enterprise">
		/// The sending entity.</param>
		/// <param name="sysUpTime">
		/// The system up time.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="enterprise"/> is a <see langword="null"/> reference
		/// (<b>Nothing</b> in Visual Basic).</exception>
		public Trap1Message (int genericTrap, int specificTrap, string enterprise, long sysUpTime) {
			this.Pdu = new MibCompiler.PduSequence (Briderix.Snmp.TagByte.Trap);
			// No explicit null check is made on enterprise here; any ArgumentNullException has to
			// come from the Id constructor.
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Id (enterprise));
			this.Pdu.Add (new Briderix.Snmp.SimpleType.IpAddress ("0.0.0.0"));
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Integer (genericTrap));
			this.Pdu.Add (new Briderix.Snmp.SimpleType.Integer (specificTrap));
			this.Pdu.Add (new Briderix.Snmp.SimpleType.TimeTicks (sysUpTime));
			this.Pdu.Add (new VariableCollection ());
		}
		#endregion


		#region Methods
		/// <summary>
		/// Creates a string representation of the message.
		/// </summary>
		/// <returns>
		/// A string representation of the message.
		/// </returns>
		public override string ToString () {
			StringBuilder info = new StringBuilder (base.ToString ());
			info.AppendLine ("Agent IP:" + AgentAddress);
			info.AppendLine ("Enterprise: " + Enterprise.ToString ());
			info.AppendLine ("Generic Trap: " + GenericTrap.ToString ());
			info.AppendLine ("Specific Trap: " + SpecificTrap.ToString ());
			return info.ToString ();
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the agent's IP address.
		/// </summary>
		/// <value>The agent's IP address.</value>
		public string AgentAddress {
			get {
				return this.Pdu[1].ToString ();
			}
			set {
				this.Pdu[1] = new Briderix.Snmp.SimpleType.IpAddress (value);
			}
		}

		/// <summary>
		/// Gets or sets the enterprise of the trap.
		/// </summary>
		/// <value>The enterprise of the trap.</value>
		public string Enterprise {
			get {
				return this.Pdu[0].ToString ();
			}
			set {
				this.Pdu[0] = new Briderix.Snmp.SimpleType.Id (value);
			}
		}

		/// <summary>
		/// Gets or sets the generic trap that occurred.
		/// </summary>
		/// <value>The generic trap that occurred.</value>
		public int GenericTrap {
			get {
				return ((Briderix.Snmp.SimpleType.Integer)this.Pdu[2]).Value;
			}
			set {
				this.Pdu[2] = new Briderix.Snmp.SimpleType.Integer (value);
			}
		}

		/// <summary>
		/// Gets or sets the specific trap that occurred.
		/// </summary>
		/// <value>The specific trap that occurred.</value>
		public int SpecificTrap {
			get {
				return ((Briderix.Snmp.SimpleType.Integer)this.Pdu[3]).Value;
			}
			set {
				this.Pdu[3] = new Briderix.Snmp.SimpleType.Integer (value);
			}
		}

		/// <summary>
		/// Gets or sets the sys up time.
		/// </summary>
		/// <value>The sys up time.</value>
		public long SysUpTime {
			get {
				return ((Briderix.Snmp.SimpleType.TimeTicks)this.Pdu[4]).Value;
			}
			set {
				this.Pdu[4] = new Briderix.Snmp.SimpleType.TimeTicks (value);
			}
		}

		/// <summary>
		/// Gets or sets the variables.
		/// </summary>
		/// <value>The variables.</value>
		public override VariableCollection Variables {
			get {
				// The variables live inside the PDU at a fixed index rather than in a separate
				// field, so reordering the constructor's Add calls breaks this cast.
				return (VariableCollection)this.Pdu[5];
			}
			set {
				this.Pdu[5] = value;
			}
		}
		#endregion
	}
}
