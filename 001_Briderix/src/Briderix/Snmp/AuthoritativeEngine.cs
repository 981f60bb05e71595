/*
 * Acts as the local SNMP engine that answers as authoritative: it holds the users it accepts and
 * six USM statistics counters. It turns a decoded request, whose ReportFlag Security.DecodeMessage
 * has set, into a report message. GetReport drops requests that need no report, CreateReport picks
 * the counter and security fields for the flag, and ReportPop bumps that counter and places it in
 * the report. Clone builds a separate engine that still shares the User objects.
 */
using System;
using System.Security.Cryptography;

namespace Briderix.Snmp {
	[Serializable()]
	public class AuthoritativeEngine : Engine {
		/// <summary>
		/// Each OID is both the key of its counter in UsmStats and the variable carried by the
		/// report of that kind.
		/// </summary>
		public const string UnsupportedSecLevelId = "1.3.6.1.6.3.15.1.1.1.0";
		public const string NotInTimeWindowId = "1.3.6.1.6.3.15.1.1.2.0";
		public const string UnknownUserNameId = "1.3.6.1.6.3.15.1.1.3.0";
		public const string UnknownEngineIdId = "1.3.6.1.6.3.15.1.1.4.0";
		public const string AuthenticationFailedId = "1.3.6.1.6.3.15.1.1.5.0";
		public const string DecryptionErrorsId = "1.3.6.1.6.3.15.1.1.6.0";
		/// <summary>
		/// Keyed by user name; Security.DecodeMessage looks up the message's user name here when
		/// the engine id matches this engine.
		/// </summary>
		public SafeDictionary<string, User> Users = new SafeDictionary<string, User>();
		public VariableList UsmStats = new VariableList();

		/// <summary>
		/// Passes 1 and 0 as initial boots and time, the same argument order Security.DecodeMessage
		/// uses for new Engine. It then seeds every counter at zero so that ReportPop always finds
		/// and can cast its entry.
		/// </summary>
		public AuthoritativeEngine(byte[] id) : base(id, 1, 0) {
			UsmStats.Add(new Variable(UnsupportedSecLevelId, new SimpleType.Integer(0)));
			UsmStats.Add(new Variable(NotInTimeWindowId, new SimpleType.Integer(0)));
			UsmStats.Add(new Variable(UnknownUserNameId, new SimpleType.Integer(0)));
			UsmStats.Add(new Variable(UnknownEngineIdId, new SimpleType.Integer(0)));
			UsmStats.Add(new Variable(AuthenticationFailedId, new SimpleType.Integer(0)));
			UsmStats.Add(new Variable(DecryptionErrorsId, new SimpleType.Integer(0)));
		}

		/// <summary>
		/// Replaces the counter's Value with a new Integer one higher, so 4 becomes 5, and adds
		/// that same Variable to the report, so the report carries the count after this event.
		/// </summary>
		private ReportMessage ReportPop(RequestMessage request, string id) {
			ReportMessage reportMessage = new ReportMessage(request);
			Variable var = this.UsmStats[id];
			var.Value = new SimpleType.Integer(((SimpleType.Integer)var.Value).Value + 1);
			reportMessage.Variables.Add(var);
			return reportMessage;
		}

		/// <summary>
		/// Returns the report this engine owes the sender of <paramref name="request"/> (discovery,
		/// time window, unknown user, wrong digest ...), or null when the request needs none.
		/// </summary>
		public ReportMessage GetReport(RequestMessage request) {
			if (request == null || request.Security == null || request.Security.ReportFlag == ReportType.None) {
				return null;
			}
			return CreateReport(request);
		}

		internal ReportMessage CreateReport(RequestMessage request) {
			ReportMessage reportMessage = null;
			// A flag with no case here, such as BadPrivacyPassword set by Security.DecodeMessage,
			// leaves reportMessage null, so GetReport returns null for it.
			switch(request.Security.ReportFlag) {
				case ReportType.UnknownEngineId:
					reportMessage = ReportPop(request, AuthoritativeEngine.UnknownEngineIdId);
					// Discovery reply: the sender learns this engine's id, with auth and privacy
					// off since it has no localised keys for this engine yet.
					reportMessage.Security.EngineId = this.Id;
					reportMessage.Security.User.AuthenticationProtocol = AuthenticationProtocol.None;
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
				case ReportType.NotInTimeWindow:
					reportMessage = ReportPop(request, AuthoritativeEngine.NotInTimeWindowId);
					// Carries id, time and boots so the sender can resynchronise; only privacy is
					// dropped, so the report can still be authenticated.
					reportMessage.Security.EngineId = this.Id;
					reportMessage.Security.EngineTime = this.Time;
					reportMessage.Security.EngineBoots = this.Boots;
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
				case ReportType.UnsupportedSecurityLevel:
					reportMessage = ReportPop(request, AuthoritativeEngine.UnsupportedSecLevelId);
					reportMessage.Security.User.AuthenticationProtocol = AuthenticationProtocol.None;
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
				case ReportType.AuthenticationFailed:
					reportMessage = ReportPop(request, AuthoritativeEngine.AuthenticationFailedId);
					reportMessage.Security.User.AuthenticationProtocol = AuthenticationProtocol.None;
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
				case ReportType.UnknownUsername:
					reportMessage = ReportPop(request, AuthoritativeEngine.UnknownUserNameId);
					reportMessage.Security.User.AuthenticationProtocol = AuthenticationProtocol.None;
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
				case ReportType.DecryptionFailed:
					reportMessage = ReportPop(request, AuthoritativeEngine.DecryptionErrorsId);
					// Only privacy is dropped here, leaving authentication as the user has it.
					reportMessage.Security.User.PrivacyProtocol = PrivacyProtocol.None;
				break;
			}
			return reportMessage;
		}

		public AuthoritativeEngine Clone() {
            // The id array is cloned rather than shared, while Users entries are added as the same
            // User objects.
            AuthoritativeEngine clone = new AuthoritativeEngine((byte[])this.Id.Clone());
			clone.Boots = this.Boots;
			clone.StartTime = this.StartTime;
			foreach (string key in Users.Keys) {
				clone.Users.Add(key, this.Users[key]);
			}
			// The constructor already added zeroed counters; clearing first keeps each OID once
			// before the current counters are copied in through CopyTagged.
			clone.UsmStats.Clear();
			foreach (Variable stat in UsmStats.Values) {
				clone.UsmStats.Add(stat.CopyTagged() as Variable);
			}
			return clone;
		}
	}
}
