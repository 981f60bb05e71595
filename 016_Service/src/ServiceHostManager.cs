/*
 * Owns the single WCF host that exposes AgentMaster to agents over net.tcp. Instance is a lazily
 * created singleton, and ServiceUri must be set before StartHost. StartHost closes any previous
 * host, opens a new one on the unsecured binding and records it only once Open succeeds. StopHost
 * closes the recorded host and clears it, and it does nothing when no host is open.
 */
using System;
using System.Net;
using System.ServiceModel;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Service.Wcf;
using Cysaren.ServerSentinel.Wcf;
using Jam.ServiceModel;

class ServiceHostManager {
    /// <summary>
    /// With PublicationOnly, racing threads may each build an instance, but only the first one
    /// published is returned to all callers.
    /// </summary>
    private static readonly Lazy<ServiceHostManager>
        _instance = new Lazy<ServiceHostManager>(
            () => new ServiceHostManager(),
            System.Threading.LazyThreadSafetyMode.PublicationOnly);

    public static ServiceHostManager Instance { get { return _instance.Value; } }

    private static readonly ILog _logger =
        LogManager.GetLogger(typeof(ServiceHostManager));

    public Uri ServiceUri { get; set; }

    private ServiceHost<AgentMaster> MasterHost { get; set; }

    private ServiceHostManager() {}

    /// <summary>
    /// Sets a 10-minute receive timeout and a 15-minute send timeout, raises the buffer and message
    /// size limits to int.MaxValue, and turns security off.
    /// </summary>
    internal static NetTcpBinding CreateBinding() {
        NetTcpBinding binding = new NetTcpBinding() {
            ReceiveTimeout = new TimeSpan(0, 10, 0),
            SendTimeout = new TimeSpan(0, 15, 0),
            MaxBufferPoolSize = int.MaxValue,
            MaxReceivedMessageSize = int.MaxValue,
            MaxBufferSize = int.MaxValue,
            Security = { Mode = SecurityMode.None }
        };

        return binding;
    }

    private static NetTcpBinding CreateSecureBinding() {
        NetTcpBinding binding = CreateBinding();

        binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
        binding.Security.Mode = SecurityMode.TransportWithMessageCredential;
        binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.None;
        binding.Security.Message.ClientCredentialType = MessageCredentialType.UserName;

        // This static property sets the protocol for the whole process, not only for this binding.
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        return binding;
    }

    /// <summary>
    /// Opens the agent master endpoint at <see cref="ServiceUri"/> on a binding without security
    /// (<see cref="CreateBinding"/>); a host opened before is closed first.
    /// </summary>
    public void StartHost() {
        StopHost();

        var masterHost = new ServiceHost<AgentMaster>(ServiceUri);

        try {
            masterHost.AddServiceEndpoint(typeof(IAgentMaster), CreateBinding(), ServiceUri);
            masterHost.Open();
        }
        catch (Exception) {
            // Abort releases the partly opened host. MasterHost stays null because StopHost
            // cleared it above.
            masterHost.Abort();
            throw;
        }

        MasterHost = masterHost;
        _logger.InfoFormat("Agent master is listening on {0}.", ServiceUri);
    }

    public void StopHost() {
        var masterHost = MasterHost;

        if (masterHost == null) {
            return;
        }

        masterHost.CloseSafely();

        MasterHost = null;
    }
}
