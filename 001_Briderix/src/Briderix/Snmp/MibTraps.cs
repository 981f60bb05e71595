using System;
using Briderix.Snmp.Trap2;

namespace Briderix.Snmp
{
#pragma warning disable 1591

	/// <summary>
	/// A dictionary of MibTrap Objects.
	/// </summary>
	[Serializable]
	public class MibTraps : System.Collections.Generic.Dictionary<string, MibTrap>
	{
		/// <summary>
		/// Gets a MibTrap Object based on the TrapName enumerated value.
		/// </summary>
		/// <param name="trapName">The name of the mib trap to get.</param>
		/// <returns>A MibTrap Object.</returns>
		public MibTrap GetByTrapName(Enum trapName)
		{
			// The key is the enum member name. A name missing from the dictionary makes the
			// indexer throw KeyNotFoundException.
			return this[trapName.ToString()];
		}

		/// <summary>
		/// Gets a MibTrap Object based on the Trap Attributes - generic trap, specific trap, enterprise.
		/// </summary>
		/// <param name="genericTrap">The generic mib trap of the mib trap to get. </param>
		/// <param name="specificTrap">The specific mib trap of the mib trap to get.</param>
		/// <param name="enterprise">The enterprise of the mib trap to get.</param>
		/// <returns>A MibTrap Object or null.</returns>
		public MibTrap GetByTrapAttributes(int genericTrap, int specificTrap, string enterprise)
		{
			MibTrap trap;
			// This is a linear scan in dictionary order, and the first match wins. For generic
			// values below 6, specific and enterprise are ignored. Returns null when nothing
			// matches.
			foreach (string enumName in Keys)
			{
				trap = this[enumName];

				// Generic traps below 6 are identified by the generic trap value alone
				if (genericTrap < 6 && genericTrap == trap.GenericTrap)
					return trap;

				if (genericTrap == trap.GenericTrap && specificTrap == trap.SpecificTrap && enterprise == trap.Enterprise)
					return trap;
			}

			return null;

		}


		/// <summary>Creates a new generic traps message based on the attributes of the corresponding mib object.</summary>
		/// <param name="trapName">The name of the generic mib trap to create the message for.</param>
		/// <param name="enterprise">The enterprise of the specified generic mib.</param>
		/// <param name="sysUpTime">The sysUpTime of the sending entity.</param>
		/// <returns></returns>
		public Trap1Message CreateGenericTrapMessage(TrapName trapName, string enterprise, long sysUpTime)
		{
			MibTrap trap = GetByTrapName(trapName);
			// Generic traps take the enterprise from the caller, while specific traps take it from
			// the table entry.
			return new Trap1Message(trap.GenericTrap, trap.SpecificTrap, enterprise, sysUpTime);
		}

		/// <summary>Creates a new specific traps message based on the attributes of the corresponding mib object.</summary>
		/// <param name="trapName">The Specific Type Mib Trap Name.</param>
		/// <param name="sysUpTime">The uptime of the sending entity when the trap occurred.</param>
		/// <returns>A new Trap1Message with the proper attribute values set.</returns>
		public Trap1Message CreateSpecificTrapMessage(Enum trapName, long sysUpTime)
		{
			MibTrap trap = GetByTrapName(trapName);
			return new Trap1Message(trap.GenericTrap, trap.SpecificTrap, trap.Enterprise, sysUpTime);
		}


	} // End MibTraps Class

	#region TextualConvention
	/// <summary>
	/// A textual convention: a named data type with a hint for displaying it
	/// </summary>
	[Serializable]
	struct TextualConvention
	{
		/// <summary>
		/// A hint to display (if displaylable)
		/// </summary>
		public string DisplayHint;
		/// <summary>
		/// The name of the data type
		/// </summary>
		public string Syntax;

		/// <summary>
		/// Initialize a TextualConvetion instance.
		/// </summary>
		/// <param name="syntax">Specifies the name of data type.</param>
		/// <param name="displayHint">A string hint for displaying the data.</param>
		public TextualConvention(string syntax, string displayHint)
		{
			DisplayHint = displayHint;
			Syntax = syntax;
		}
	}

#pragma warning restore 1591
	#endregion

}
