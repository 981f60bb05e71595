using System;

namespace Briderix.Snmp {
	
	/// <summary>
	/// An SNMP message that notifies a <see cref="Manager"/> that a
	/// trigger has occurred on an <see cref="Agent"/>.
	/// </summary>
	/// <remarks>
	/// 	<para>
	/// This class is very similar to and was inspired by 
	/// <see cref="TrapMessage"/>. The primary difference between 
	/// <see cref="TrapMessage"/> and <see cref="InformMessage"/> is that 
	/// <see cref="TrapMessage"/> is unreliable and <see cref="InformMessage"/> is
	/// reliable.
	/// </para>
	/// 	<para>
	/// The standard behavior of an <see cref="Agent"/> is to send an
	/// <see cref="InformMessage"/> to all <see cref="Manager"/> endpoints
	/// defined in the <see cref="Agent.InformRequestSettings"/> collection.
	/// The standard behavior of the <see cref="Manager"/> is to send an
	/// <see cref="ResponseMessage"/> as an acknowledgement that it has 
	/// received the <see cref="InformMessage"/>.
	/// </para>
	/// </remarks>
	/// <seealso cref="Agent"/>
	/// <seealso cref="Manager"/>
	[Serializable]
	public class InformMessage : RequestMessage {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="InformMessage"/> class.
		/// </summary>
		public InformMessage () {
			// Informs are not defined in version 1, so this constructor defaults to version 2. The
			// request-id constructor keeps whatever version the base class sets.
			this.Version = SnmpVersion.Two;
		}


		internal InformMessage (int requestId) : base (requestId) {
		}

		#endregion

		#region Methods
		internal override TagByte TagByte {
			get {
				return Briderix.Snmp.TagByte.Inform;
			}
		}
		#endregion
	}
}
