using System;
using System.ComponentModel;
using Briderix.Common;
using System.Net;
using System.Net.Sockets;

namespace Briderix.Snmp
{
    /// <summary>
    /// Specializes packet communications for the transport of SNMP messages between agents and managers.  
    /// </summary>
    [Designer(typeof(MibCompiler.MibImportDesigner)), Description("Specializes packet communications for the transport of SNMP messages between agents and managers."), ToolboxItem(true)]
    [LicenseProvider(typeof(System.ComponentModel.LicenseProvider))]
    public class Agent : SnmpBase
    {
        /// <summary>
        /// Contains an <see cref="DateTime"/> instance therefore implementing the start time of the agent for the <see cref="SysUpTime"/> property.
        /// </summary>
        private DateTime mSysUpTimeTicks = DateTime.Now;

        /// <summary>
        /// Represents the well-known port value of UDP port 161.
        /// </summary>
        public const int DefaultPort = 161;

        /// <summary>
        /// Contains this <see cref="Briderix.Snmp.Agent"/> instances' <see cref="VariableRow"/> collection.
        /// </summary>
        public VariableList Variables = new VariableList();

        /// <summary>
        /// Creates a new SNMP agent instance.
        /// </summary>
        /// <param name="container">An <see cref="IContainer"/> for this instance.</param>
        public Agent(IContainer container)
        {
            Briderix.Common.LicenseManager.CheckLicense(typeof(Agent));

            // container may be null, as with the parameterless constructor.
            if (container != null)
                container.Add(this);
        }

        /// <summary>
        /// Creates a new SNMP agent instance.
        /// </summary>
        public Agent() : this(null)
        {
        }

        /// <summary>
        /// Starts the SNMP agent on the <see cref="DefaultPort"/> of the local host, accepting broadcasts.
        /// </summary>
        /// <param name="callback">The request callback.</param>
        /// <param name="state">A user-payload object that can be used to propagate singleton values between procedures.</param>
        public void Start(RequestReceived callback, object state)
        {
            // The empty name goes through DNS resolution for the IPv4 family, and broadcasts are
            // accepted.
            Start(callback, new Briderix.Snmp.IPEndPoint(string.Empty, DefaultPort), true, state);
        }

        /// <summary>
        /// Starts the SNMP agent, receiving request messages on the given local endpoint.
        /// </summary>
        /// <param name="callback">The request callback.</param>
        /// <param name="localEP">The local UDP <see cref="System.Net.IPEndPoint"/> the underlying UDP <see cref="Socket"/> needs to bind to. The well-known port for an agent (used for incoming request packets) is <c>161</c>.</param>
        /// <param name="acceptBroadcast">Indicates if SNMP messages sent as broadcasts are to be received as well. This parameter must be <c>false</c> for IPv4-mapped addresses (<c>::ffff:192.168.0.0</c> format).</param>
        /// <param name="state">A user-payload object that can be used to propagate singleton values between procedures.</param>
        /// <exception cref="ArgumentException">If <c>acceptBroadcast</c> is <c>true</c> and the <c>localEP</c> param is an IPv4-mapped address, such as the <c>::ffff:192.168.1.202</c> format.</exception>
        public void Start(RequestReceived callback, System.Net.IPEndPoint localEP, bool acceptBroadcast, object state)
        {
            Start(callback, localEP, acceptBroadcast, false, state);
        }

        /// <summary>
        /// Starts the SNMP agent, receiving request messages on the given local endpoint.
        /// </summary>
        /// <param name="callback">The request callback.</param>
        /// <param name="localEP">Indicates the local UDP <see cref="System.Net.IPEndPoint"/> the underlying UDP <see cref="Socket"/> needs to bind to. The well-known port for an agent (used for incoming request packets) is <c>161</c>.</param>
        /// <param name="acceptBroadcast">Indicates if SNMP messages sent as broadcasts are to be received as well. This parameter must be <c>false</c> for IPv4-mapped addresses (<c>::ffff:192.168.0.0</c> format).</param>
        /// <param name="dualMode">Indicates if the underlying socket is of dual-mode, that is, is for both IPv4 and IPv6. Dual mode requires an IPv6 <c>localEP</c>.</param>
        /// <param name="state">A user-payload object that can be used to propagate singleton values between procedures.</param>
        /// <exception cref="PlatformNotSupportedException">If <c>dualMode</c> is <c>true</c> and operating system not supported. Dual mode requires Windows Vista or later.</exception>
        /// <exception cref="ArgumentException">If <c>dualMode</c> is <c>true</c> and the <c>localEP</c> param is an IPv4 address, such as <see cref="IPAddress.Any"/>.</exception>
        /// <exception cref="ArgumentException">If <c>acceptBroadcast</c> is <c>true</c> and the <c>localEP</c> param is an IPv4-mapped address, such as the <c>::ffff:192.168.1.202</c> format.</exception>
        public void Start(RequestReceived callback, System.Net.IPEndPoint localEP, bool acceptBroadcast, bool dualMode, object state)
        {
            // Uptime restarts on every Start, before Open, so a failed Open still resets it.
            mSysUpTimeTicks = DateTime.Now;

            Open(localEP, acceptBroadcast, dualMode);

            var e = new SocketAsyncEventArgs();
            // BeginReceive reads from e.AcceptSocket, so Open must have created the socket first.
            e.AcceptSocket = Socket;
            // OnReceiveCompleted reads this layout: callback at index 0, state at index 1.
            e.UserToken = new object[] { callback, state };
            e.Completed += new EventHandler<SocketAsyncEventArgs>(OnReceiveCompleted);
            BeginReceive(e);
        }

        /// <summary>
        /// Gets a <see cref="long"/> value that represents how long the <see cref="Briderix.Snmp.Agent"/> instance ran after the latest <see cref="Start(RequestReceived, object)"/> invocation.
        /// </summary>
        /// <value>A 64-bit value in units of hundredths of a second.</value>
        /// <remarks>Setting the value moves the recorded start time so that the given uptime is reported from now on.</remarks>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public long SysUpTime
        {
            get
            {
                var elapsed = DateTime.Now.Ticks - mSysUpTimeTicks.Ticks;
                // Ticks are 100 ns, so dividing by TicksPerMillisecond and then by 10 gives
                // hundredths of a second. For example, 2.5 s elapsed is 25,000,000 ticks, or 2,500
                // ms, which gives 250.
                return elapsed / TimeSpan.TicksPerMillisecond / 10;
            }
            set
            {
                // This is the inverse of the getter: a value of 250 moves the start time
                // 25,000,000 ticks, or 2.5 s, before now.
                var elapsed = value * TimeSpan.TicksPerMillisecond * 10;
                mSysUpTimeTicks = new DateTime(DateTime.Now.Ticks - elapsed);
            }
        }
    }
}
