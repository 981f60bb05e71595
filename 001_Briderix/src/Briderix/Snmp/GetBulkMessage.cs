using System;
using Briderix;

namespace Briderix.Snmp {
	
	/// <summary>
	/// An SNMPv2 (and later) message that requests to retrieve the object
	/// values for the next tabular objects and the given scalars in a
	/// specified <see cref="VariableCollection"/>
	/// (<see cref="RequestMessage.Variables"/>).
	/// </summary>
	/// <seealso cref="GetMessage"/>
	/// <seealso cref="GetNextMessage"/>
	/// <remarks>
	/// <para>
	/// See <see cref="RequestMessage"/> for a discussion of the general
	/// schema for request-style messages.
	/// </para>
	/// </remarks>
	[Serializable]
	public class GetBulkMessage : RequestMessage {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="GetBulkMessage"/>
		/// class.
		/// </summary>
		public GetBulkMessage () {
			// Bulk requests do not exist in version 1, so new instances default to version 2.
			this.Version = SnmpVersion.Two;
		}


		internal GetBulkMessage (int requestId) : base (requestId) {
			this.Version = SnmpVersion.Two;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the number of objects that should be returned without
		/// regard to the set repetition rate.
		/// </summary>
		/// <value>The number of non-repeaters.</value>
		public int NonRepeaters {
			get {
				// Bulk requests put non-repeaters and repetitions in the PDU slots where other
				// messages keep error status and error index.
				return ((Snmp.SimpleType.Integer)Pdu[1]).Value;
			}
			set {
				Pdu[1] = new Snmp.SimpleType.Integer (value);
			}
		}

		/// <summary>
		/// Gets or sets the number of rows in the <see cref="RequestMessage.Variables"/>
		/// collection to extract.
		/// </summary>
		/// <value>The repetitions.</value>
		public int Repetitions {
			get {
				return ((Snmp.SimpleType.Integer)Pdu[2]).Value;
			}
			set {
				Pdu[2] = new Snmp.SimpleType.Integer (value);
			}
		}

		internal override TagByte TagByte {
			get {
				return Briderix.Snmp.TagByte.GetBulk;
			}
		}
		#endregion
	}
}
