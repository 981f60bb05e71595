using System;
using System.Collections.Generic;

namespace Briderix.Snmp
{
	/// <summary>
	/// The SNMPv3 users whose notifications (traps and informs from other engines) a <see cref="Manager"/>
	/// accepts. A user is matched by name and by the engine id of the sending engine.
	/// </summary>
	[Serializable]
	public class TrapUserList : List<User>
	{
		/// <summary>
		/// Returns the user named <paramref name="name"/> for the engine <paramref name="engineId"/>:
		/// first one configured for that engine, else the first one of that name (its keys are then
		/// localised to the sender's engine id), else null.
		/// </summary>
		/// <param name="engineId">The authoritative engine id of the sender.</param>
		/// <param name="name">The user name in the message.</param>
		public User FindUser(byte[] engineId, string name)
		{
			User unbound = null;
			foreach (User user in this)
			{
				if (user == null || user.Name != name)
				{
					continue;
				}
				if (MibCompiler.ByteArrayComparer.AreEqual(user.EngineId, engineId))
				{
					return user;
				}
				if (unbound == null)
				{
					unbound = user;
				}
			}
			return unbound;
		}
	}
}
