using System;
using System.Collections.Generic;
using System.Net;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.General;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
    /// <summary>A trap or inform received by a <see cref="TrapSession"/>, handed on to the trap sensors.</summary>
    public class SnmpTrapMessage : EventArgs
    {
        /// <summary>The UDP port the message was received on.</summary>
        public Int32 Port { get; set; }

        /// <summary>The time the message was received.</summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>The community of the message (v1 and v2c).</summary>
        public String Community { get; set; }

        /// <summary>The address of the sender.</summary>
        public IPAddress ClientIP { get; set; }

        /// <summary>Trap v1, trap v2 or inform.</summary>
        public TrapType TrapVersion { get; set; } = TrapType.Unknown;

        /// <summary>The enterprise OID of a v1 trap, the trap OID of a v2 trap or an inform.</summary>
        public String EnterpriseOid { get; set; }

        /// <summary>The generic trap number of a v1 trap.</summary>
        public Int32 GenericTrap { get; set; }

        /// <summary>The specific trap number of a v1 trap.</summary>
        public Int32 SpecificTrap { get; set; }

        /// <summary>The variable bindings of the message.</summary>
        public ISet<OidNode> Variables { get; } = new HashSet<OidNode>();
    }
}
