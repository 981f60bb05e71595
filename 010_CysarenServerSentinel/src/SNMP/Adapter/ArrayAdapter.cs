/*
 * Serves a fixed, in-memory set of four OctetString nodes through the SNMP adapter interface, with
 * no network access; only Walk is usable, because Get and Set throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.SNMP.Enum;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
	public class ArrayAdapter : ISnmpAdapter
	{
		public IList<OidNode> Get(IProgress<Int32> pProgress, CancellationToken pCancellationToken, params OidNode[] pList)
		{
			throw new NotSupportedException();
		}

		public IList<OidNode> Walk(IProgress<Int32> pProgress, CancellationToken pCancellationToken)
		{
			// Each call builds a new list, so a caller can change the result without affecting
			// later walks; the progress and cancellation arguments are ignored.
			return new List<OidNode>
			{
				new OidNode("Server", new SnmpData("Max Mustermann", SnmpDatatyp.OctetString)),
				new OidNode("E-Mail", new SnmpData("max.mustermann@mail.example", SnmpDatatyp.OctetString)),
				new OidNode("Phone", new SnmpData("+33 6 00 00 00 00", SnmpDatatyp.OctetString)),
				new OidNode("Org", new SnmpData("cysaren", SnmpDatatyp.OctetString))
			};
		}

		public IList<OidNode> Set(IProgress<Int32> pProgress, CancellationToken pCancellationToken, params OidNode[] pNodes)
		{
			throw new NotSupportedException();
		}
	}
}
