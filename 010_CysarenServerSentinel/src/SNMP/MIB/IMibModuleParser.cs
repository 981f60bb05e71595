using System.Collections.Generic;

namespace Cysaren.ServerSentinel.SNMP.MIB
{
    /// <summary>
    /// Reads MIB modules; Modules lists only modules that imported successfully, while Parse
    /// returns definitions flattened rather than nested.
    /// </summary>
    public interface IMibModuleParser
    {
        /// <summary>
        /// Gets a list of successfully imported MIB modules.
        /// </summary>
        ICollection<MibModule> Modules { get; }

        /// <summary>
        /// Parses the MIBs and returns the flattened list of the MIB definitions.
        /// </summary>
        IEnumerable<MibDefinition> Parse();
    }
}
