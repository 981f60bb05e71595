/*
 * Holds the connection settings shared by SNMP adapters (version, host, port, community, OID,
 * endpoint and a v3 credential) as plain get/set properties, and leaves Get, Walk and Set to
 * subclasses. Nothing here checks or links the values: setting Host and Port does not fill
 * EndPoint, which only derived classes can read or assign.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Cysaren.ServerSentinel.Container;
using Cysaren.ServerSentinel.SNMP.Enum;

namespace Cysaren.ServerSentinel.SNMP.Adapter
{
	public abstract class SnmpAdapterBase : ISnmpAdapter
	{
		private SnmpProtocolVersion _version;
		private String _host;
		private Int32 _port;
		private String _community;
		private String _oid;
		private IPEndPoint _endPoint;

		private SnmpV3Credential _credential;

		#region Implementation of ISnmpAdapter

		public SnmpProtocolVersion Version { get => _version; set => _version = value; }
		public String Host { get => _host; set => _host = value; }
		public Int32 Port { get => _port; set => _port = value; }
		public String Community { get => _community; set => _community = value; }
		public String Oid { get => _oid; set => _oid = value; }

		protected IPEndPoint EndPoint { get => _endPoint; set => _endPoint = value; }
		public SnmpV3Credential Credential { get => _credential; set => _credential = value; }

		/// <summary>
		/// Subclasses get the nodes to query as a params array, so callers may pass any number of
		/// them, including none.
		/// </summary>
		public abstract IList<OidNode> Get(IProgress<Int32> pProgress, CancellationToken pCancellationToken,
			params OidNode[] pList);

		public abstract IList<OidNode> Walk(IProgress<Int32> pProgress, CancellationToken pCancellationToken);

		public abstract IList<OidNode> Set(IProgress<Int32> pProgress, CancellationToken pCancellationToken, params OidNode[] pNodes);

		#endregion
	}
}
