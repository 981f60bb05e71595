namespace Cysaren.ServerSentinel.SNMP.Adapter
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using Briderix.Snmp;
    using SimpleType = Briderix.Snmp.SimpleType;
    using Container;
    using General;
    using Actions;
    using SNMP.Enum;

    /// <summary>
    ///     The synchronous walk and the set of given nodes of the SNMP adapter based on the Briderix
    ///     library; the rest of the class is in Class1.cs.cs.
    /// </summary>
    public partial class PowerSnmpAdapter
    {
        #region Walk

        /// <summary>
        /// Walks the MIB tree below <see cref="SnmpAdapterBase.Oid"/> and returns the nodes found
        /// there with their values; the synchronous form of <see cref="WalkAsync"/>.
        /// </summary>
        /// <param name="pProgress">The progress reporter.</param>
        /// <param name="pCancellationToken">The cancellation token.</param>
        /// <returns>The nodes below the Object ID (OID) together with their values.</returns>
        public override IList<OidNode> Walk(IProgress<int> pProgress, CancellationToken pCancellationToken)
        {
            // Runs on the thread pool, so a caller on a UI thread does not wait on its own
            // synchronization context.
            return Task.Run(() => this.WalkAsync(pProgress, pCancellationToken), pCancellationToken).GetAwaiter().GetResult();
        }

        #endregion

        #region Set

        /// <summary>
        /// Sets the specified nodes, each with the value it carries, in the active agent in one
        /// request, and returns the nodes with the values the agent answered.
        /// </summary>
        /// <param name="pProgress">Progress reporter.</param>
        /// <param name="pCancellationToken">The cancellation token.</param>
        /// <param name="pNodes">The nodes to set; their <see cref="OidNode.Data"/> holds the value.</param>
        public override IList<OidNode> Set(IProgress<int> pProgress, CancellationToken pCancellationToken, params OidNode[] pNodes)
        {
            var results = new List<OidNode>();
            this.UpdateEndPoint();
            var setRequest = this.CreateSetRequest();
            setRequest.Community = this.Community;
            foreach (var node in pNodes)
            {
                // A node without data is sent with no value.
                setRequest.Variables.Add(node.Data == null ? new Variable(node.Oid) : new Variable(node.Oid, ToSnmpValue(node.Data)));
            }

            pCancellationToken.ThrowIfCancellationRequested();
            using (var manager = new Manager())
            using (var socket = new SnmpSocket(manager))
            {
                socket.ReceiveTimeout = 30000;
                var response = socket.GetResponse(setRequest, this.EndPoint);
                if (this.Version == SnmpProtocolVersion.Version3)
                {
                    PowerSnmpAdapter.CheckResponse(response);
                }

                // Any SET error status throws. ErrorIndex identifies the offending variable,
                // counted from 1.
                if (response.ErrorStatus != ErrorStatus.NoError)
                {
                    throw new SnmpWriteException(response.ErrorStatus.ToString(), null, response.ErrorIndex,
                        response.ErrorStatus.ToString());
                }

                for (var i = 0; i < response.Variables.Count; i++)
                {
                    var variable = response.Variables[i];
                    results.Add(new OidNode(variable.Id, SnmpTypeConverter.ToSnmpData(variable.Value)));
                }
            }

            pProgress?.Report(results.Count);
            return results;
        }

        /// <summary>
        /// The library's typed value of the data of a node: the value itself where the data holds
        /// it, else (octet strings are kept as text) the value of the data's type read from its text.
        /// </summary>
        /// <param name="pData">The data of a node.</param>
        private static SimpleTaggedType ToSnmpValue(SnmpData pData)
        {
            if (pData.Data is SimpleTaggedType value)
            {
                return value;
            }

            string text = pData.Data?.ToString() ?? string.Empty;
            switch (pData.Datatype)
            {
                case SnmpDatatyp.Integer32: return new SimpleType.Integer(text);
                case SnmpDatatyp.Counter32: return new SimpleType.Counter(text);
                case SnmpDatatyp.Counter64: return new SimpleType.Counter64(text);
                case SnmpDatatyp.Gauge32: return new SimpleType.Gauge(text);
                case SnmpDatatyp.TimeTicks: return new SimpleType.TimeTicks(text);
                case SnmpDatatyp.IPAddress: return new SimpleType.IpAddress(text);
                case SnmpDatatyp.ObjectIdentifier: return new SimpleType.Id(text);
                case SnmpDatatyp.Opaque: return new SimpleType.Opaque(text);
                default: return new SimpleType.OctetString(text);
            }
        }

        /// <summary>
        /// Builds the value to write for an action node, of the SNMP type the agent reports for its
        /// OID: an empty text gives the zero or empty value of that type, any other text is read by
        /// the type's own text constructor (e.g. "42" for an Integer, "10.0.0.1" for an IpAddress).
        /// </summary>
        /// <param name="pActionNode">The node with the text of the new value.</param>
        /// <param name="pCurrentValue">The value the agent holds now.</param>
        /// <returns>The new value, of the type of <paramref name="pCurrentValue"/>.</returns>
        private static SimpleTaggedType ConvertActionValue(ActionOidNode pActionNode, SimpleTaggedType pCurrentValue)
        {
            if (string.IsNullOrEmpty(pActionNode.Data))
            {
                return CreateDefaultValue(pCurrentValue);
            }

            try
            {
                return (SimpleTaggedType) Activator.CreateInstance(pCurrentValue.GetType(), pActionNode.Data);
            }
            catch (TargetInvocationException ex)
            {
                // A text the type cannot read fails this node like an agent error would.
                throw new SnmpException(ex.InnerException?.Message ?? ex.Message, ex.InnerException ?? ex);
            }
        }

        #endregion
    }
}
