using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using Briderix.Common;

namespace Briderix.Snmp
{
    /// <summary>
    /// Receives notifications (traps and informs) from SNMP agents, and sends requests through <see cref="SnmpSocket"/> instances.
    /// </summary>
    [Description("Receives SNMP notifications and sends requests to SNMP agents."), ToolboxItem(true)]
    [LicenseProvider(typeof(System.ComponentModel.LicenseProvider))]
    public class Manager : SnmpBase
    {
        /// <summary>
        /// Represents the well-known port value of UDP port 162, where notifications are sent.
        /// </summary>
        public const int DefaultPort = 162;

        /// <summary>
        /// Creates a new SNMP manager instance.
        /// </summary>
        /// <param name="container">An <see cref="IContainer"/> for this instance.</param>
        public Manager(IContainer container)
        {
            Briderix.Common.LicenseManager.CheckLicense(typeof(Manager));

            // container may be null, as with the parameterless constructor.
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// Creates a new SNMP manager instance.
        /// </summary>
        public Manager() : this(null)
        {
        }

        /// <summary>
        /// Starts receiving notifications on the <see cref="DefaultPort"/> of the local host, accepting broadcasts.
        /// </summary>
        /// <param name="callback">The notification callback.</param>
        /// <param name="state">A user-payload object that is passed to the callback.</param>
        public void Start(NotificationReceived callback, object state)
        {
            Start(callback, new Briderix.Snmp.IPEndPoint(string.Empty, DefaultPort), true, state);
        }

        /// <summary>
        /// Starts receiving notifications on the given local endpoint.
        /// </summary>
        /// <param name="callback">The notification callback.</param>
        /// <param name="localEP">The local UDP endpoint to bind to. The well-known port for notifications is <c>162</c>.</param>
        /// <param name="acceptBroadcast">Indicates if messages sent as broadcasts are to be received as well. This parameter must be <c>false</c> for IPv4-mapped addresses.</param>
        /// <param name="state">A user-payload object that is passed to the callback.</param>
        public void Start(NotificationReceived callback, System.Net.IPEndPoint localEP, bool acceptBroadcast, object state)
        {
            Start(callback, localEP, acceptBroadcast, false, state);
        }

        /// <summary>
        /// Starts receiving notifications on the given local endpoint.
        /// </summary>
        /// <param name="callback">The notification callback; it gets every message received, and answers an <see cref="InformMessage"/> itself (see <see cref="SnmpBase.CreateResponse"/>).</param>
        /// <param name="localEP">The local UDP endpoint to bind to. The well-known port for notifications is <c>162</c>.</param>
        /// <param name="acceptBroadcast">Indicates if messages sent as broadcasts are to be received as well. This parameter must be <c>false</c> for IPv4-mapped addresses.</param>
        /// <param name="dualMode">Indicates if the socket receives both IPv4 and IPv6. Dual mode requires an IPv6 <c>localEP</c>.</param>
        /// <param name="state">A user-payload object that is passed to the callback.</param>
        public void Start(NotificationReceived callback, System.Net.IPEndPoint localEP, bool acceptBroadcast, bool dualMode, object state)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            Open(localEP, acceptBroadcast, dualMode);

            var e = new SocketAsyncEventArgs();
            // BeginReceive reads from e.AcceptSocket, so Open must have created the socket first.
            e.AcceptSocket = Socket;
            // OnReceiveCompleted reads this layout: callback at index 0, state at index 1.
            e.UserToken = new object[] { callback, state };
            e.Completed += new EventHandler<SocketAsyncEventArgs>(OnReceiveCompleted);
            BeginReceive(e);
        }
    }
}
