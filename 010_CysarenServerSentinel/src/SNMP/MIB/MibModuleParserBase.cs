using System.Collections.Generic;

namespace Cysaren.ServerSentinel.SNMP.MIB {
	/// <summary>
	/// Represents an individual MIB module parser.
	/// </summary>
	public abstract class MibModuleParserBase : IMibModuleParser {
		/// <summary>
		/// The collection of MIB modules to parse.
		/// </summary>
		private readonly ICollection<MibModule> modules = new List<MibModule>();

		/// <inheritdoc />
		public abstract IEnumerable<MibDefinition> Parse();

		/// <inheritdoc />
		public ICollection<MibModule> Modules {
			// The collection is created once and never replaced; callers fill it before Parse, and
			// it is never cleared.
			get { return modules; }
		}
	}
}
