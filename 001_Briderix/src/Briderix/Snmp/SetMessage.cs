using System;
using Briderix;

namespace Briderix.Snmp {
	
	/// <summary>
	/// An SNMP message that requests to set an object's value on a 
	/// given <see cref="Agent"/>.
	/// </summary>
	/// <seealso cref="GetMessage"/>
	/// <seealso cref="GetNextMessage"/>
	/// <seealso cref="GetBulkMessage"/>
	[Serializable]
	public class SetMessage : RequestMessage {
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SetMessage"/> class.
		/// </summary>
		public SetMessage () {
		}


		/// <summary>
		/// The request id is passed through so the response can echo it.
		/// </summary>
		internal SetMessage (int requestId) : base (requestId) {
		}

		#endregion

		#region Methods

		internal override TagByte TagByte {
			get {
				return Briderix.Snmp.TagByte.Set;
			}
		}
		#endregion
	}
}
