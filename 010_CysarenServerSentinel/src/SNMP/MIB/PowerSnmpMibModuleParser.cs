using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

using Jam.Diagnostics.Logging;

namespace Cysaren.ServerSentinel.SNMP.MIB {
	/// <summary>
	/// PowerSNMP MIB module parser.
	/// </summary>
	public class PowerSnmpMibModuleParser : MibModuleParserBase {
		/// <summary>
		/// Matches a parse error that names an attribute.
		/// </summary>
		private static readonly Regex ErrorAttribute = new Regex("ERROR_ATTRIBUTE_PATTERN", RegexOptions.ExplicitCapture | RegexOptions.Compiled);

		/// <summary>
		/// Matches a parse error about an expected member followed by other text.
		/// </summary>
		private static readonly Regex ErrorExpectedWithFollowingText = new Regex("ERROR_EXPECTED_WITH_FOLLOWING_TEXT_PATTERN", RegexOptions.ExplicitCapture | RegexOptions.Compiled);

		/// <summary>
		/// The log.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(typeof(PowerSnmpMibModuleParser));

		/// <summary>
		/// Matches a parse error about a missing attribute.
		/// </summary>
		private static readonly Regex MissingAttribute = new Regex("MISSING_ATTRIBUTE_PATTERN", RegexOptions.ExplicitCapture | RegexOptions.Compiled);

		/// <summary>
		/// The text removed from an error message before it is matched.
		/// </summary>
		private static readonly String[] Attributes = new[] {
			"DEFINITIONS ::= BEGIN",
			"IMPORTS"
		};

		/// <inheritdoc />
		public override IEnumerable<MibDefinition> Parse() {
			// All modules are loaded into one node collection so that imports between them can
			// resolve when the nodes are generated.
			Briderix.Snmp.MibNodes mibNodes = new Briderix.Snmp.MibNodes();

			foreach (MibModule mibModule in Modules) {
				// ASCII encoding turns any non-ASCII character in the module text into '?' before
				// the library sees it.
				Byte[] buffer = Encoding.ASCII.GetBytes(mibModule.Content);

				using (MemoryStream memoryStream = new MemoryStream(buffer)) {
					// Each stream is disposed right after parsing, so the library must have read
					// the whole module by the time Parse returns.
					mibNodes.Parse(memoryStream);
				}
			}

			try {
				// Only this step's ApplicationException is translated below; errors thrown while
				// parsing each module propagate unchanged.
				mibNodes.GenerateNodes();
			} catch (ApplicationException ex) {
				String content = ex.Message;

				// The module header keywords are stripped so the patterns below only have to match
				// the remaining error text.
				foreach (String attribute in Attributes) {
					content = content.Replace(attribute, String.Empty);
				}

				content = content.Trim();

				// The patterns are tried in order and the first match wins, so a message that fits
				// more than one is reported by the earliest.
				Match match = ErrorExpectedWithFollowingText.Match(content);

				if (match.Success) {
					String member = match.Groups["member"].Value;
					String mibName = match.Groups["mibName"].Value;

					throw new MibModuleParseException(null, member, mibName, content, ex);
				}

				match = ErrorAttribute.Match(content);

				if (match.Success) {
					String attributeName = match.Groups["attributeName"].Value;
					String mibName = match.Groups["mibName"].Value;

					throw new MibModuleParseException(attributeName, null, mibName, content, ex);
				}

				match = MissingAttribute.Match(content);

				if (match.Success) {
					String attributeName = match.Groups["attributeName"].Value;
					String member = match.Groups["member"].Value;
					String memberName = match.Groups["memberName"].Value;

					throw new MibModuleParseException(attributeName, member, memberName, content, ex);
				}

				// Messages that match no pattern are logged and still rethrown, carrying the
				// cleaned text and the original exception.
				Log.WarnFormat("Unhandled parsing exception: {0}", ex.Message);

				throw new MibModuleParseException(content, ex);
			}

			// ToList runs the projection once, so callers can enumerate the result repeatedly
			// without going back to the library nodes.
			return mibNodes.Select(
				n =>
					new MibDefinition {
						Access = MapAccess(n.Access),
						DataType = n.Syntax,
						Description = ((Briderix.Snmp.MibDefinition)n).Description,
						Name = ((Briderix.Snmp.MibDefinition)n).Name,
						OID = n.Oid,
						Status = MapStatus(n.Status)
					}).ToList();
		}

		/// <summary>
		/// Maps the access.
		/// </summary>
		/// <param name="access">The access.</param>
		/// <returns>The mapped access for <see cref="Briderix.Snmp.Access" /> to
		///          <see cref="Access" />.</returns>
		private static Access? MapAccess(Briderix.Snmp.Access access) {
			switch (access) {
				case Briderix.Snmp.Access.AccessibleForNotify:
					return Access.AccessibleForNotify;

				case Briderix.Snmp.Access.NotAccessible:
					return Access.NotAccessible;

				case Briderix.Snmp.Access.ReadCreate:
					return Access.ReadCreate;

				case Briderix.Snmp.Access.ReadOnly:
					return Access.ReadOnly;

				case Briderix.Snmp.Access.ReadWrite:
					return Access.ReadWrite;

				case Briderix.Snmp.Access.WriteOnly:
					return Access.WriteOnly;

				// Any library access value without a counterpart here comes back as null.
				default:
					return null;
			}
		}

		/// <summary>
		/// Maps the status.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <returns>The mapped status for <see cref="Briderix.Snmp.Status" /> to
		///          <see cref="Status" />.</returns>
		private static Status? MapStatus(Briderix.Snmp.Status status) {
			switch (status) {
				case Briderix.Snmp.Status.Current:
					return Status.Current;

				case Briderix.Snmp.Status.Deprecated:
					return Status.Deprecated;

				case Briderix.Snmp.Status.Mandatory:
					return Status.Mandatory;

				case Briderix.Snmp.Status.Obsolete:
					return Status.Obsolete;

				case Briderix.Snmp.Status.Optional:
					return Status.Optional;

				// Unlisted status values come back as null.
				default:
					return null;
			}
		}
	}
}
