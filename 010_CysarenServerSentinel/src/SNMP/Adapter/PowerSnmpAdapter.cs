/*
 * Implements SNMP configuration checks, get, walk and set against a single agent, built on an SNMP
 * library's Manager and SnmpSocket types. Each public operation first resolves Host and Port into
 * EndPoint. It then builds a request message for the configured protocol version, adding version 3
 * security from the credential, and opens its own manager and socket. Response variables are
 * turned into OidNode values through SnmpTypeConverter, and version 3 replies first pass through
 * CheckResponse. WalkAsync repeats bulk or get-next requests, each time feeding the last returned
 * variable back in as the next start point, until a variable falls outside the subtree.
 */
namespace Cysaren.ServerSentinel.SNMP.Adapter
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using ExtensionMethods;
    using Briderix.Snmp;
    using SimpleType = Briderix.Snmp.SimpleType;
    using IPEndPoint = System.Net.IPEndPoint;
    using Container;
    using General;
    using Actions;
    using SNMP.Enum;

    /// <summary>
    ///     Represents an SNMP adapter based on the Briderix library.
    /// </summary>
    public partial class PowerSnmpAdapter : SnmpAdapterBase
    {
        private const string ValidationOid = "0.8.15";

        /// <summary>
        ///     The number of retries used for the requests of a walk.
        /// </summary>
        private readonly int walkRetryCount = 2;

        #region IsAvailable

        /// <summary>
        ///     Asynchronously checks whether the agent answers a request made with the current configuration.
        /// </summary>
        /// <returns>
        ///     A task representing the future operation of checking which returns true if the config is valid;
        ///     otherwise, false.
        /// </returns>
        public async Task<bool> IsSnmpConfigValidAsync()
        {
            // EndPoint must be resolved before the socket call below reads it.
            await this.UpdateEndPointAsync();
            var request = this.CreateGetRequest();
            request.Community = this.Community;
            // The probe asks for one variable and judges the configuration by how the agent
            // reports that variable as absent, not by any value it returns.
            request.Variables.Add(new Variable(StringLookup.anh(19772)));

            using (var manager = new Manager())
            using (var socket = new SnmpSocket(manager))
            {
                try
                {
                    // Uses a one-second timeout and zero retries, in the same argument positions
                    // where WalkAsync passes 30000 and walkRetryCount.
                    var response = await socket.GetResponseTaskAsync(request, EndPoint, 1000, 0);
                    var isDelivered = response.DeliveryStatus == DeliveryStatus.Delivered;
                    // Version 1 has no exception values in variable bindings, so an agent that
                    // accepted the community answers with a delivered NoSuchName error. Anything
                    // else, including no delivery, gives false.
                    if (this.Version == SnmpProtocolVersion.Version1)
                    {
                        return isDelivered && response.ErrorStatus == ErrorStatus.NoSuchName;
                    }

                    // For versions 2 and 3 only a delivered reply whose first variable holds
                    // NoSuchObject counts as valid. An empty variable list, any other value or an
                    // undelivered reply all give false.
                    var isNoSuchObject = false;
                    if (isDelivered)
                    {
                        var variable = response.Variables.Cast<Variable>().FirstOrDefault();
                        isNoSuchObject = variable?.Value is SimpleType.NoSuchObject;
                    }

                    return isNoSuchObject;
                }
                catch (SocketException exception)
                {
                    // Rewraps socket failures so callers only need to handle SnmpException.
                    throw new SnmpException(exception.Message, exception);
                }
            }
        }

        /// <summary>
        /// Checks the contents of a response message, and throws an exception if it reports an error.
        /// </summary>
        /// <param name="response">The response to the query.</param>
        private static void CheckResponse(ResponseMessage response)
        {
            // Only report messages are examined, and only the two listed report types throw. Other
            // reports, and ordinary responses with any error status, return without effect.
            if (response is ReportMessage reportMessage)
            {
                switch (reportMessage.Type)
                {
                    case ReportType.UnsupportedSecurityLevel:
                    case ReportType.NotInTimeWindow:
                        throw new SnmpException(SnmpAdapterResources.asp);

                    default:
                        return;
                }
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// Gets the list of response variables using the specified request.
        /// </summary>
        /// <param name="pProgress">Progress reporter.</param>
        /// <param name="pCancellationToken">The cancellation token.</param>
        /// <param name="pList">List of oid nodes to get.</param>
        public override IList<OidNode> Get(IProgress<int> pProgress, CancellationToken pCancellationToken,
            params OidNode[] pList)
        {
            // Uses the blocking resolver; unlike UpdateEndPointAsync, it does not rewrap
            // resolution errors as SnmpException.
            this.UpdateEndPoint();
            var oidNodes = new List<OidNode>();
            var request = CreateGetRequest();
            request.Community = this.Community;
            // All requested OIDs go into one message, so one round trip answers them together.
            pList.ForEach(x => request.Variables.Add(new Variable(x.Oid)));
            using (var manager = new Manager())
            using (var socket = new SnmpSocket(manager))
            {
                // Gives the blocking GetResponse call below a 30-second receive timeout.
                socket.ReceiveTimeout = 30000;
                var response = socket.GetResponse(request, this.EndPoint);
                Variable variable = null;
                // A missing OID fails the whole call rather than returning partial results.
                if (response.ErrorStatus == ErrorStatus.NoSuchName)
                {
                    throw new SnmpException(StringLookup.anh(19928));
                }

                // Report messages belong to version 3 security, so only that version is checked.
                if (this.Version == SnmpProtocolVersion.Version3)
                {
                    CheckResponse(response);
                }

                // Nodes are kept in order until the first EndOfMibView value or any error status.
                // For example, if the second of three requested OIDs returns EndOfMibView, the
                // result holds one node.
                for (var i = 0; i < response.Variables.Count; i++)
                {
                    variable = response.Variables[i];
                    if (response.ErrorStatus == ErrorStatus.NoError && variable.Value is SimpleType.EndOfMibView == false)
                    {
                        oidNodes.Add(new OidNode(variable.Id, SnmpTypeConverter.ToSnmpData(variable.Value)));
                    }
                    else if (response.ErrorStatus == ErrorStatus.NoSuchName)
                    {
                        oidNodes.Add(new OidNode(variable.Id, SnmpTypeConverter.ToSnmpData(variable.Value)));
                    }
                    else
                    {
                        break;
                    }
                }

                // Progress is reported only when the count is a multiple of 25, which includes 0.
                // With 3 nodes nothing is reported; with 0 nodes, 0 is reported.
                if (oidNodes.Count % 25 == 0)
                {
                    pProgress?.Report(oidNodes.Count);
                }

                request.Variables.Clear();
                request.Variables.Add(variable);
                // Cancellation is checked only after the blocking request has returned. A
                // cancelled token then throws and discards the nodes already read.
                pCancellationToken.ThrowIfCancellationRequested();
            }

            return oidNodes;
        }

        /// <summary>
        /// Creates a new version 1, 2, or 3 request message that is supported on the system.
        /// </summary>
        private RequestMessage CreateGetRequest()
        {
            // Any version other than 3 or 2 falls through to version 1. For version 3 the security
            // context is built here, so a missing credential throws before any network traffic.
            switch (this.Version)
            {
                case SnmpProtocolVersion.Version3: return new GetMessage {Version = SnmpVersion.Three, Security = CreateSecurity()};
                case SnmpProtocolVersion.Version2: return new GetMessage {Version = SnmpVersion.Two};

                default: return new GetMessage {Version = SnmpVersion.One};
            }
        }

        /// <summary>
        /// Creates a new version 1, 2, or 3 bulk request message that is supported on the system.
        /// </summary>
        private RequestMessage CreateBulkRequest()
        {
            // With 50 repetitions the agent may return up to 50 successors per round trip. Version
            // 1 has no GetBulk, so it falls back to GetNext, which yields one successor per
            // request and sets no Version, unlike the other branches.
            switch (this.Version)
            {
                case SnmpProtocolVersion.Version3:
                {
                    return new GetBulkMessage {Repetitions = 50, Version = SnmpVersion.Three, Security = CreateSecurity()};
                }

                case SnmpProtocolVersion.Version2:
                {
                    return new GetBulkMessage {Repetitions = 50, Version = SnmpVersion.Two};
                }

                default:
                {
                    return new GetNextMessage();
                }
            }
        }

        /// <summary>
        /// Creates the security context of a version 3 request message from the configured credential.
        /// </summary>
        private Security CreateSecurity()
        {
            // A missing credential raises the same resource message that CheckResponse uses for
            // rejected security reports.
            var credential = this.Credential;
            if (credential is null)
            {
                throw new SnmpException(SnmpAdapterResources.asp);
            }

            // Null passwords become empty strings. Unrecognized methods map to None in the helpers
            // below.
            var user = new User
            {
                Name = this.Credential.Username,
                AuthenticationPassword = this.Credential.AuthenticationPasswordPlain ?? string.Empty,
                AuthenticationProtocol = GetAuthenticationProtocol(this.Credential.AuthenticationMethod),
                PrivacyPassword = this.Credential.EncryptionPasswordPlain ?? string.Empty,
                PrivacyProtocol = GetPrivacyProtocol(this.Credential.EncryptionMethod)
            };

            var security = new Security
            {
                ContextName = this.Credential.Context is null == false
                    ? Encoding.Default.GetBytes(this.Credential.Context)
                    : new byte[0],
                User = user
            };

            return security;
        }

        /// <summary>
        /// Gets the privacy protocol for the specified encryption method supported by the snmp library.
        /// </summary>
        /// <param name="pMethod">The encryption method.</param>
        private static PrivacyProtocol GetPrivacyProtocol(EncryptionsMethod pMethod)
        {
            // AES always maps to the 128-bit variant. Every value other than AES and DES,
            // including None, maps to no privacy.
            switch (pMethod)
            {
                case EncryptionsMethod.AES:
                {
                    return PrivacyProtocol.Aes128;
                }

                case EncryptionsMethod.DES:
                {
                    return PrivacyProtocol.Des;
                }

                default:
                {
                    return PrivacyProtocol.None;
                }
            }
        }

        /// <summary>
        /// Gets the authentication protocol for the specified authentication method supported by the snmp library.
        /// </summary>
        /// <param name="pAuthenticationMethod">The authentication method.</param>
        private static AuthenticationProtocol GetAuthenticationProtocol(AuthenticationMethod pAuthenticationMethod)
        {
            // MD5 and SHA are the only methods that enable authentication; every other value maps
            // to None.
            switch (pAuthenticationMethod)
            {
                case AuthenticationMethod.MD5:
                {
                    return AuthenticationProtocol.Md5;
                }
                case AuthenticationMethod.SHA:
                {
                    return AuthenticationProtocol.Sha;
                }

                default:
                {
                    return AuthenticationProtocol.None;
                }
            }
        }

        /// <summary>
        /// Updates the end point property.
        /// </summary>
        private void UpdateEndPoint()
        {
            // A literal IP address is used as is, without any DNS lookup.
            var ipHost = IPAddress.TryParse(this.Host, out var ip);
            if (ipHost)
            {
                this.EndPoint = new IPEndPoint(ip, this.Port);
            }
            else
            {
                var hostEntry = Dns.GetHostAddresses(this.Host);
                // An empty resolution result is reported as an ArgumentException that names the
                // host.
                if (hostEntry.Length < 1)
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture, SnmpAdapterResources.asq, this.Host));
                }

                foreach (var address in hostEntry)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        this.EndPoint = new IPEndPoint(address, this.Port);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Asynchronously updates the end point property.
        /// </summary>
        private async Task UpdateEndPointAsync()
        {
            var ipHost = IPAddress.TryParse(Host, out var ip);
            if (ipHost)
            {
                EndPoint = new IPEndPoint(ip, Port);
            }
            else
            {
                IPAddress[] hostEntry;
                try
                {
                    // Resolution failures are rewrapped as SnmpException, matching how socket
                    // failures surface from the callers.
                    hostEntry = await Dns.GetHostAddressesAsync(Host);
                }
                catch (SocketException exception)
                {
                    throw new SnmpException(exception.Message, exception);
                }

                if (hostEntry.Length < 1)
                {
                    throw new ArgumentException(
                        string.Format(CultureInfo.InvariantCulture, SnmpAdapterResources.asq, Host));
                }

                // As in UpdateEndPoint, only the first IPv4 address is taken, and EndPoint is left
                // unchanged when none is found.
                foreach (var address in hostEntry)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        EndPoint = new IPEndPoint(address, Port);
                        break;
                    }
                }
            }
        }
        #endregion

        #region Walk

        /// <summary>
        /// Walks the MIB tree and returns all object ID (OID) values found at the specified location
        /// within the tree.
        /// </summary>
        /// <param name="pProgress">The progress reporter.</param>
        /// <param name="pCancellationToken">The cancellation token.</param>
        /// <returns>
        /// A list of the nodes found below the Object ID (OID) together with their values.
        /// </returns>
        public async Task<IList<OidNode>> WalkAsync(IProgress<int> pProgress, CancellationToken pCancellationToken)
        {
            await this.UpdateEndPointAsync();
            var oidNodes = new List<OidNode>();
            // Uses GetBulk for versions 2 and 3 and GetNext for version 1.
            var request = this.CreateBulkRequest();
            // The walk starts at Oid itself. Bulk and get-next requests return successors, so the
            // value stored exactly at Oid is never collected.
            request.Variables.Add(new Variable(this.Oid));
            request.Community = this.Community;
            using (var manager = new Manager())
            using (var socket = new SnmpSocket(manager))
            {
                var done = false;

                do
                {
                    ResponseMessage response;
                    try
                    {
                        // Each round trip has a 30-second timeout and walkRetryCount retries.
                        response = await socket.GetResponseTaskAsync(request, this.EndPoint, 30000, this.walkRetryCount);
                    }
                    catch (SocketException ex)
                    {
                        throw new SnmpException(ex.Message, ex);
                    }

                    Variable lastVar = null;
                    if (this.Version == SnmpProtocolVersion.Version3)
                    {
                        PowerSnmpAdapter.CheckResponse(response);
                    }

                    // A variable is accepted only while the error status is NoError, its OID lies
                    // below Oid and its value is not EndOfMibView. The first variable that fails
                    // this ends the whole walk, and the rest of the batch is ignored.
                    for (var i = 0; i < response.Variables.Count; ++i)
                    {
                        lastVar = response.Variables[i];
                        // The prefix test includes the arc separator. For example, with Oid
                        // 1.3.6.1.2.1.1, the OID 1.3.6.1.2.1.10 does not match.
                        if (response.ErrorStatus == ErrorStatus.NoError && lastVar.Id.StartsWith(this.Oid + ".") &&
                            lastVar.Value is SimpleType.EndOfMibView == false)
                        {
                            oidNodes.Add(new OidNode(lastVar.Id, SnmpTypeConverter.ToSnmpData(lastVar.Value)));
                        }
                        else
                        {
                            done = true;
                            break;
                        }
                    }

                    // Progress is checked once per round trip and reported only when the running
                    // total is a multiple of 25. For example, totals of 50 and 100 are reported,
                    // while 130 is not.
                    if (oidNodes.Count % 25 == 0)
                    {
                        pProgress?.Report(oidNodes.Count);
                    }

                    // The next request starts from the last variable of this batch, so the agent
                    // continues directly after it.
                    request.Variables.Clear();
                    request.Variables.Add(lastVar);
                    // Cancellation is checked between round trips and discards the nodes collected
                    // so far.
                    pCancellationToken.ThrowIfCancellationRequested();
                } while (done == false);
            }

            return oidNodes;
        }

        #endregion

        #region Set

        /// <summary>
        /// Sets the specified nodes in the active agent.
        /// </summary>
        /// <param name="pNodes">The nodes.</param>
        public IList<OidNode> Set(ICollection<ActionOidNode> pNodes)
        {
            // Each node takes two round trips. A get reads the current value, whose type is needed
            // for the conversion, and a set then writes the converted value.
            var results = new List<OidNode>();
            this.UpdateEndPoint();
            // This get message is reused for every node. Its variable list is cleared at the end
            // of each iteration, so each get carries exactly one OID.
            var setRequest = this.CreateGetRequest();
            setRequest.Community = this.Community;
            using (var manager = new Manager())
            using (var socket = new SnmpSocket(manager))
            {
                socket.ReceiveTimeout = 30000;
                foreach (var actionNode in pNodes)
                {
                    setRequest.Variables.Add(new Variable(actionNode.Oid));
                    var response = socket.GetResponse(setRequest, this.EndPoint);
                    // Nodes are processed in order. A missing OID throws, and nodes written
                    // earlier in the loop stay written.
                    if (response.ErrorStatus == ErrorStatus.NoSuchName)
                    {
                        throw new SnmpException(StringLookup.anh(19736).FormatStringInv(actionNode.Oid));
                    }

                    if (this.Version == SnmpProtocolVersion.Version3)
                    {
                        PowerSnmpAdapter.CheckResponse(response);
                    }

                    // The first returned variable supplies the agent's typed current value, which
                    // ConvertActionValue receives together with the action node.
                    var variable = response.Variables[0];
                    variable.Value = ConvertActionValue(actionNode, variable.Value);
                    // A new set message is built for each node; for version 3 this also builds a
                    // fresh security context each time.
                    var actionRequest = this.CreateSetRequest();
                    actionRequest.Community = this.Community;
                    actionRequest.Variables.Add(variable);
                    var actionResponse = socket.GetResponse(actionRequest , this.EndPoint);

                    // Any error status on the set throws SnmpWriteException carrying the error
                    // index, and earlier nodes are not rolled back.
                    if (actionResponse.ErrorStatus != ErrorStatus.NoError)
                    {
                        throw new SnmpWriteException(actionResponse.ErrorStatus.ToString(), null, actionResponse.ErrorIndex,
                            actionResponse.ErrorStatus.ToString());
                    }

                    // The result records the value that was sent, not a value read back from the
                    // agent.
                    results.Add(new OidNode(variable.Id, SnmpTypeConverter.ToSnmpData(variable.Value)));

                    // Without this clear, the next get would also carry the previous OIDs.
                    setRequest.Variables.Clear();
                }
            }

            return results;
        }

        /// <summary>
        /// Creates a default value of the same snmp type as the specified value.
        /// </summary>
        /// <param name="pValue">The value whose type is used.</param>
        private static SimpleTaggedType CreateDefaultValue(SimpleTaggedType pValue)
        {
            // Identifier, string and opaque types get fixed or empty values. The listed numeric
            // types are built through reflection with an int 0 argument, and every other type uses
            // its parameterless constructor.
            switch (pValue)
            {
                case SimpleType.Id _:
                {
                    return new SimpleType.Id(StringLookup.anh(19768));
                }

                case SimpleType.OctetString _:
                {
                    return new SimpleType.OctetString(string.Empty);
                }

                case SimpleType.Opaque _:
                {
                    return new SimpleType.Opaque(new byte[0]);
                }

                case SimpleType.Counter64 _:
                case SimpleType.Counter _:
                case SimpleType.TimeTicks _:
                case SimpleType.Integer _:
                case SimpleType.UInteger _:
                case SimpleType.Gauge _:
                {
                    return (SimpleTaggedType) Activator.CreateInstance(pValue.GetType(), 0);
                }
            }

            // Types not listed above need a public parameterless constructor; otherwise Activator
            // throws MissingMethodException.
            return (SimpleTaggedType) Activator.CreateInstance(pValue.GetType());
        }
        #endregion

        #region Set

        /// <summary>
        /// Creates a new version 1, 2, or 3 set message that is supported on the system.
        /// </summary>
        private RequestMessage CreateSetRequest()
        {
            // Follows the same version mapping as CreateGetRequest. Any value other than 3 or 2
            // produces version 1, and version 3 needs a credential.
            switch (this.Version)
            {
                case SnmpProtocolVersion.Version3: return new SetMessage {Version = SnmpVersion.Three, Security = CreateSecurity()};
                case SnmpProtocolVersion.Version2: return new SetMessage {Version = SnmpVersion.Two};
                default: return new SetMessage {Version = SnmpVersion.One};
            }
        }

        #endregion
    }
}
