using System;
using System.Text;

namespace Briderix.Snmp {

	/// <summary>
	/// Represents the response from an <see cref="Agent"/> to a request from
	/// a <see cref="Manager"/>.
	/// </summary>
	[Serializable]
	public class ResponseMessage : StandardMessage {

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ResponseMessage"/> class.
		/// </summary>
		public ResponseMessage () {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ResponseMessage"/> class.
		/// </summary>
		/// <param name="request">
		/// The request for which to formulate a response.</param>
		/// <param name="entity">
		/// The <see cref="Snmp"/> entity that is responding.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="request"/> or <paramref name="entity"/> is a
		/// <see langword="null"/> reference (<b>Nothing</b> in Visual Basic).
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="request"/> is of type <see cref="SetMessage"/>,
		/// <see cref="GetMessage"/>, <see cref="GetNextMessage"/> or
		/// <see cref="GetBulkMessage"/> and
		/// <paramref name="entity"/> is not of type <see cref="Agent"/>.
		/// </exception>
		public ResponseMessage (RequestMessage request, SnmpBase entity) {

			if (request == null) {
				throw new ArgumentNullException ("request");
			}

			// Inform requests are answered by any entity, while every other request needs an
			// Agent; this runs before the null check on entity, so a null entity with a non-inform
			// request throws ArgumentException rather than ArgumentNullException.
			if (!(request is InformMessage) && !(entity is Agent)) {
				throw new ArgumentException ("The entity parameter must be " +
					"of type Agent when request is a SetMessage, GetMessage, " +
					"GetNextMessage or GetBulkMessage.");
			}

			if (entity == null) {
				throw new ArgumentNullException ("entity");
			}

			// The header is copied first so that Version is known when the error statuses are
			// chosen below.
			CopyRequestHeader (request);

			// Only version 3 messages carry engine time; the reply takes the responding entity's
			// authoritative engine clock.
			if (Version == SnmpVersion.Three) {
				Security.EngineTime = entity.Security.AuthoritativeEngine.Time;
			}

			// Dispatch the appropriate type of processing routine to handle
			// the request.
			if (request is SetMessage) {
				ProcessSetRequest (request as SetMessage, entity as Agent);
			} else if (request is GetMessage) {
				ProcessGetRequest (request as GetMessage, entity as Agent);
			} else if (request is GetNextMessage) {
				ProcessGetNextRequest (request as GetNextMessage, entity as Agent);
			} else if (request is GetBulkMessage) {
				ProcessGetBulkRequest (request as GetBulkMessage, entity as Agent);
			} else if(request is InformMessage) {
				Variables = request.Variables.CopyTagged () as VariableCollection;
			}
			// A response over 65536 encoded bytes is not sent as is. Non-bulk replies become an
			// empty TooBig error, while bulk replies drop trailing variables until they fit or
			// none are left.
			if (Encode ().Length > 65536) {
				if (!(request is GetBulkMessage)) {
					ProcessTooBig (request);
				} else {
					// At least one variable is removed, because Encode already exceeded the limit
					// once.
					do {
						Variables.List.RemoveAt (Variables.List.Count - 1);
					} while (Encode ().Length > 65536 && Variables.List.Count != 0);
				}
			}
		}

		internal ResponseMessage (RequestMessage request) {

			if (request == null) {
				throw new ArgumentNullException ("request");
			}

			CopyRequestHeader (request);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the error status of the response.
		/// </summary>
		/// <value>The error status of the response.</value>
		public ErrorStatus ErrorStatus {
			get {
				// The error status is stored as the second PDU element, after the request id.
				return (ErrorStatus)((Briderix.Snmp.SimpleType.Integer)Pdu[1]).Value;
			}
			set {
				Pdu[1] = new Briderix.Snmp.SimpleType.Integer ((int)value);
			}
		}

		/// <summary>
		/// Gets or sets the zero-based index of the variable that caused the error.
		/// </summary>
		/// <value>The zero-based index of the variable that caused the error.</value>
		public int ErrorIndex {
			get {
				// The PDU holds a one-based index and this property exposes it as zero-based. For
				// example, a stored 3 reads as 2, and setting 0 stores 1.
				return ((Briderix.Snmp.SimpleType.Integer)Pdu[2]).Value - 1;
			}
			set {
				Pdu[2] = new Briderix.Snmp.SimpleType.Integer (value + 1);
			}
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
			if (ErrorStatus != ErrorStatus.NoError) {
				info.AppendLine ("Error Index: " + ErrorIndex.ToString ());
				info.AppendLine ("Error Status: " + ErrorStatus.ToString ());
			}
			return info.ToString ();
		}

		/// <summary>
		/// The variable list is cleared so the error reply stays small enough to send.
		/// </summary>
		private void ProcessTooBig (RequestMessage request) {
			ErrorStatus = ErrorStatus.TooBig;
			ErrorIndex = 0;
			Variables.Clear ();
		}

		private void ProcessSetRequest (SetMessage request, Agent entity) {
			// Validation and writing happen under one lock so that no other request can change the
			// agent's variables between the check and the write.
			lock (entity.Variables.SyncRoot) {
				Variables = request.Variables.CopyTagged () as VariableCollection;
				ValidateVariables (entity.Variables);
				// Writes are all-or-nothing: any validation error leaves the agent's variables
				// untouched.
				if (ErrorStatus == ErrorStatus.NoError) {
					foreach (Variable var in Variables) {
						if (entity.Variables.ContainsKey (var.Id)) {
							entity.Variables[var.Id].Value = var.Value;
						} else {
							entity.Variables.Add (var);
						}
					}
				}
			}
		}

		/// <summary>
		/// Stops at the first failing variable and records its zero-based position. Version 1 uses
		/// the older, coarser error codes, while later versions distinguish between type, access
		/// and creation failures.
		/// </summary>
		internal void ValidateVariables (VariableList variables) {

			int i = 0;
			MibNode node;

			foreach (Variable var in Variables) {

				// Get the variable definition from the MIB.  This is 
				// the easiest way to perform access validation.
				node = var.Definition;

				// A variable with no MIB definition that the agent already holds can be set only
				// when its value keeps the same type tag.
				if (node == null && variables.ContainsKey (var.Id)) {
					if (variables[var.Id].Value.TagByte == var.Value.TagByte) {
						i++;
						continue;
					}
					ErrorStatus = Version == SnmpVersion.One ? ErrorStatus.BadValue : ErrorStatus.WrongType;
					ErrorIndex = i;
					break;
				} else if (node == null) {
					ErrorStatus = Version == SnmpVersion.One ? ErrorStatus.NoSuchName : ErrorStatus.NoAccess;
				} else if (node.Access == Access.NotAccessible) {
					ErrorStatus = ErrorStatus.NoAccess;
				} else if (node.Access == Access.ReadOnly) {
					ErrorStatus = Version == SnmpVersion.One ? ErrorStatus.ReadOnly :
						variables.ContainsKey (var.Id) ? ErrorStatus.NotWritable : ErrorStatus.NoCreation;
				} else if (node.ValueType != var.Value.GetType ()) {
					ErrorStatus = Version == SnmpVersion.One ? ErrorStatus.BadValue : ErrorStatus.WrongType;
				}
				else if(Version != SnmpVersion.One && !variables.ContainsKey(var.Id) && node.Access != Access.ReadCreate) {
					ErrorStatus = ErrorStatus.NoCreation;
				}

				if (ErrorStatus != ErrorStatus.NoError) {
					ErrorIndex = i;
					break;
				}

				i++;
			}
		}

		private void ProcessGetNextRequest (GetNextMessage request, Agent entity) {

			int i;
			Variable nextValue;

			lock (entity.Variables.SyncRoot) {

				i = 0;
				foreach (Variable var in request.Variables) {
					nextValue = entity.Variables.GetNext (var.Id);
					
					// Entries with no value or that are not readable are skipped, so the walk
					// continues past them.
					while (nextValue != null && (nextValue.Value == null || !IsReadable (nextValue))) {
						nextValue = entity.Variables.GetNext (nextValue.Id);
					}

					if (nextValue != null) {
						nextValue = ApplySysUpTime (request.Variables[i], nextValue, entity.SysUpTime);
					}

					if (nextValue != null) {
						Variables.Add (nextValue.CopyTagged () as Variable);
					} else {
						// Version 1 has no end-of-view marker. The whole request is sent back
						// unchanged, with NoSuchName at the failing position.
						if (request.Version == SnmpVersion.One) {
							ErrorStatus = ErrorStatus.NoSuchName;
							ErrorIndex = i;
							Variables = request.Variables.CopyTagged () as VariableCollection;
							break;
						} else {
							// This is an SNMP version 2 or version 3 message, so send the
							// information back that there is no more data.
							Variables.Add (new Variable (var.Id, new Briderix.Snmp.SimpleType.EndOfMibView ()));
						}
					}

					i++;
				}
			}
		}

		private void ProcessGetRequest (GetMessage request, Agent entity) {

			int i;
			Variable value;
			int k;
			string objectId;

			lock (entity.Variables.SyncRoot) {

				Variables = request.Variables.CopyTagged () as VariableCollection;

				i = 0;
				foreach (Variable var in Variables) {

					// The system uptime value is produced live from the agent's clock instead of
					// being looked up.
					if (var.Id.StartsWith ("1.3.6.1.2.1.1.3")) {
						var.Value = new Briderix.Snmp.SimpleType.TimeTicks (entity.SysUpTime);
					} else {
						entity.Variables.TryGetValue (var.Id, out value);
						if (value != null && IsReadable (value) && value.Value != null) {
							var.Value = value.Value;
						} else if (request.Version == SnmpVersion.One) {
							ErrorStatus = ErrorStatus.NoSuchName;
							ErrorIndex = i;
							break;
						} else if (value == null) {
							var.Value = new Briderix.Snmp.SimpleType.NoSuchObject ();

							// If we didn't find the object but the object's ID does appear
							// to at least be an instance of a valid MIB entry, change the
							// type to NoSuchInstance.
							k = var.Id.LastIndexOf ('.');
							if (k != -1) {
								objectId = var.Id.Substring (0, k);
								if (entity.Mib.MibNodesByObjectId.ContainsKey (objectId)) {
									var.Value = new Briderix.Snmp.SimpleType.NoSuchInstance ();
								}
							}
						} else {
							var.Value = new Briderix.Snmp.SimpleType.NoSuchObject ();
						}
					}
					i++;
				}
			}
		}

		/// <summary>
		/// Replaces each variable with its next readable successor, or with EndOfMibView when the
		/// walk runs out. Returns true when at least one variable advanced, which tells the caller
		/// whether another repetition is worthwhile.
		/// </summary>
		private bool UpdateNonRepeaters (VariableCollection variables, Agent entity) {

			bool result = false;
			Variable nextValue;

			foreach (Variable var in variables) {

				nextValue = entity.Variables.GetNext (var.Id);
				while (nextValue != null && !IsReadable (nextValue)) {
					nextValue = entity.Variables.GetNext (nextValue.Id);
				}

				if (nextValue == null) {
					var.Value = new Briderix.Snmp.SimpleType.EndOfMibView ();
					Variables.Add (var);
				} else {
					nextValue = ApplySysUpTime (var, nextValue, entity.SysUpTime);
					// The request variable's id is moved forward so that the next repetition
					// continues from where this one stopped.
					var[0] = nextValue[0];
					Variables.Add (nextValue);
					result = true;
				}
			}

			return result;
		}

		private void ProcessGetBulkRequest (GetBulkMessage request, Agent entity) {

			int min, max;
			VariableCollection lastRowVariables;
			int i_2;
			VariableCollection requestVariables;
			int i_3;
			bool carryOn;
			int i_4;

			lock (entity.Variables.SyncRoot) {
				// Non-repeaters are clamped to the range 0 through the variable count, and
				// repetitions are clamped to at least 0. For example, 5 non-repeaters with 3
				// variables gives 3.
				min = Math.Max (Math.Min (request.NonRepeaters, request.Variables.Count), 0);
				max = Math.Max (request.Repetitions, 0);

				lastRowVariables = new VariableCollection ();
				for (i_2 = 0; i_2 < min; i_2++) {
					lastRowVariables.Add (request.Variables[i_2]);
				}
				UpdateNonRepeaters (lastRowVariables, entity);

				requestVariables = new VariableCollection ();
				for (i_3 = min; i_3 < request.Variables.Count; i_3++) {
					requestVariables.Add (request.Variables[i_3]);
				}

				carryOn = true;
				// Repetition stops early when every column has reached the end of the view or the
				// reply exceeds 65536 bytes. The constructor then trims any overshoot.
				for (i_4 = 0; i_4 < max && carryOn != false; i_4++) {
					carryOn = UpdateNonRepeaters (requestVariables, entity) && Encode ().Length <= 65536;
				}
			}
		}
		#endregion

		#region Response message-specific methods

		internal override TagByte TagByte {
			get {
				return Briderix.Snmp.TagByte.Response;
			}
		}

		internal void CopyRequestHeader (RequestMessage request) {
			Id = request.Id;
			Security = request.Security.Copy ();
			Version = request.Version;
			Community = request.Community;
		}

		internal bool IsReadable (Variable variable) {
			bool result = false;

			// A MIB definition decides readability when there is one; otherwise a variable is
			// readable only if it holds a value.
			if (variable.Definition != null) {
				if (variable.Definition.Access != Access.NotAccessible && variable.Definition.Access != Access.WriteOnly) {
					result = true;
				}
			} else if (variable.Value != null) {
				result = true;
			}

			return result;
		}

		internal Variable ApplySysUpTime (Variable request, Variable next, long sysUpTime) {
			Variable result = next;
			MibCompiler.OidComparer obj = new MibCompiler.OidComparer ();
			// When a walk jumps from before the uptime OID to past it, the live uptime variable is
			// returned in place of the next stored entry, because uptime is never stored.
			if (result.Value != null && obj.Compare (request.Id, "1.3.6.1.2.1.1.3") < 0 && obj.Compare (next.Id, "1.3.6.1.2.1.1.3") > 0) {
				result = new Variable (SysUpTimeNode, sysUpTime.ToString ());
			}

			return result;
		}
		#endregion
	}
}
