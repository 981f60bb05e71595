using System;

namespace Briderix.Snmp
{
#pragma warning disable 1591

	namespace Trap1
	{
		/// <summary>
		/// A v1 "coldStart" trap (generic trap 0): the sending entity is reinitializing itself and its
		/// configuration may have been altered.
		/// </summary>
		[Serializable]
		public class coldStart : Trap1Message
		{
			public const int GenericTrapConst = 0;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public coldStart(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

		/// <summary>
		/// A v1 "warmStart" trap (generic trap 1): the sending entity is reinitializing itself and its
		/// configuration is unaltered.
		/// </summary>
		[Serializable]
		public class warmStart : Trap1Message
		{
			public const int GenericTrapConst = 1;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public warmStart(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

		/// <summary>
		/// A v1 "linkDown" trap (generic trap 2): one of the sending entity's communication links
		/// failed; the first variable is the ifIndex of the link.
		/// </summary>
		[Serializable]
		public class linkDown : Trap1Message
		{
			public const int GenericTrapConst = 2;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public linkDown(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

		/// <summary>
		/// A v1 "linkUp" trap (generic trap 3): one of the sending entity's communication links came
		/// up; the first variable is the ifIndex of the link.
		/// </summary>
		[Serializable]
		public class linkUp : Trap1Message
		{
			public const int GenericTrapConst = 3;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public linkUp(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

		/// <summary>
		/// A v1 "authenticationFailure" trap (generic trap 4): the sending entity received a message
		/// that was not properly authenticated.
		/// </summary>
		[Serializable]
		public class authenticationFailure : Trap1Message
		{
			public const int GenericTrapConst = 4;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public authenticationFailure(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

		/// <summary>
		/// A v1 "egpNeighborLoss" trap (generic trap 5): an EGP neighbor of the sending entity was
		/// marked down; the first variable is the neighbor's address.
		/// </summary>
		[Serializable]
		public class egpNeighborLoss : Trap1Message
		{
			public const int GenericTrapConst = 5;
			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="enterprise">The OID of the sending entity (sysObjectID).</param>
			/// <param name="sysUpTime">Number of 100ths of a second since the sending entity was last reinitialized</param>
			public egpNeighborLoss(string enterprise, long sysUpTime) : base(GenericTrapConst, 0, enterprise, sysUpTime) { }
		}

	} // End Trap1 Namespace

#pragma warning restore 1591
}
