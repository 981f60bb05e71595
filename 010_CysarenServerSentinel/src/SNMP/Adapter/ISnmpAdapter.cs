/*
 * Declares the SNMP operations Get, Walk and Set: Get and Set take OID nodes, Walk takes none, and
 * each accepts an integer progress reporter and a cancellation token and returns a list of OID
 * nodes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysaren.ServerSentinel.Container;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
    public interface ISnmpAdapter
    {
        IList<OidNode> Get(IProgress<int> pProgress, CancellationToken pCancellationToken, params OidNode[] pList);
        IList<OidNode> Walk(IProgress<int> pProgress, CancellationToken pCancellationToken);
        IList<OidNode> Set(IProgress<int> pProgress, CancellationToken pCancellationToken, params OidNode[] pNodes);
    }
}
