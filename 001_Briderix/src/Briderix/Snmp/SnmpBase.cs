using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Threading;

namespace Briderix.Snmp
{
    /// <summary>
    /// Represents an SNMP session, exposing the <see cref="Security"/>, <see cref="Open(System.Net.IPEndPoint, bool)"/>, <see cref="Send"/>, <see cref="Receive"/> and <see cref="Close"/> members to marshal messages to and from the wire.
    /// </summary>
    public class SnmpBase : SocketBase
    {
        /// <summary>
        /// Contains the mode flag, which describes one of two socket operation modes.
        /// </summary>
        /// <remarks>This member is set to True once a socket has been opened in dual mode, able to access IPv4 and IPv6 addresses. Otherwise, this flag will be False.</remarks>
        private bool mIsInDualMode;

        /// <summary>
        /// Contains a method to invoke if a new <see cref="LogEventArgs"/> event should need to be fired.
        /// </summary>
        private EventHandler<LogEventArgs> mLogEvent;

        /// <summary>
        /// Contains a method to invoke if a new <see cref="MessageEventArgs"/> event should need to be fired.
        /// </summary>
        private EventHandler<MessageEventArgs> mMessageEvent;

        /// <summary>
        /// This field is static, so every SnmpBase and Agent in the process shares one cached
        /// version 1 trap agent address. Open or Close on any instance clears it.
        /// </summary>
        private static string mLocalIP = string.Empty;
        /// <summary>
        /// Gets the <see cref="Briderix.Snmp.SessionSecurity"/> instance for this <see cref="Briderix.Snmp.SnmpBase"/> instance.
        /// </summary>
        /// <value>A <see cref="Briderix.Snmp.SessionSecurity"/> instance.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SessionSecurity Security = new SessionSecurity(Encoding.ASCII.GetBytes("Briderix.PowerSNMP"));
        /// <summary>
        /// Gets an <see cref="MibNodes"/> instance that represents an unrooted collection of MIB objects.
        /// </summary>
        /// <value>An <see cref="MibNodes"/> instance.</value>
        public readonly MibNodes Mib = new MibNodes();

        internal SnmpBase() : base()
        {
        }

        /// <summary>
        /// Calls <see cref="Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, int)"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetSocketOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, int OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Calls <see cref="Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, object)"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetSocketOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, object OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Calls <see cref="Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, bool)"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetSocketOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, bool OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Calls <see cref="Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, byte[])"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetSocketOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, byte[] OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Opens a <see cref="Briderix.Snmp.SnmpBase"/> instance.
        /// </summary>
        /// <param name="localEP">The IP endpoint to bind to. This parameter cannot be null.</param>
        /// <param name="acceptBroadcast">True if you want the <see cref="Briderix.Snmp.SnmpBase"/> instance to receive broadcast packets, false otherwise.</param>
        /// <exception cref="ArgumentException">If parameter <paramref name="acceptBroadcast"/> is <see langword="true"/> and local EP is IPv4 mapped (<c>::ffff:192.168.0.6</c>).</exception>
        [SecuritySafeCritical]
        public void Open(System.Net.IPEndPoint localEP, bool acceptBroadcast)
        {
            Open(localEP, acceptBroadcast, false);
        }

        /// <summary>
        /// Opens a <see cref="Briderix.Snmp.SnmpBase"/> instance.
        /// </summary>
        /// <param name="localEP">The IP endpoint to bind to. This parameter cannot be null.</param>
        /// <param name="acceptBroadcast">True if you want the <see cref="Briderix.Snmp.SnmpBase"/> instance to receive broadcast packets, false otherwise.</param>
        /// <param name="dualMode"><see langword="true"/> if socket will listen on both IPv4 and IPv6 address interfaces; otherwise, <see langword="false"/>.</param>
        /// <exception cref="PlatformNotSupportedException">If <paramref name="dualMode"/> is <see langword="true"/> and operating system not supported. Requirement: Operating system must be at least Windows Vista.</exception>
        /// <exception cref="ArgumentException">If parameter <paramref name="dualMode"/> is <see langword="true"/> and local EP is IPv4.</exception>
        /// <exception cref="ArgumentException">If parameter <paramref name="acceptBroadcast"/> is <see langword="true"/> and local EP is IPv4 mapped (<c>::ffff:192.168.0.6</c>).</exception>
        [SecuritySafeCritical]
        public void Open(System.Net.IPEndPoint localEP, bool acceptBroadcast, bool dualMode)
        {
            try
            {
                // Requirement: vista.
                if ((Environment.OSVersion.Platform == PlatformID.Win32NT))
                    if (Environment.OSVersion.Version.Major < 6)
                        if (dualMode == true)
                            throw new PlatformNotSupportedException("Dual mode sockets are not supported by this version of Windows.");

                // Requirement: broadcast cannot be used with IPv4 mapped to IPv6 address.
                if (localEP.Address.ToString().StartsWith("::ffff"))
                    if (acceptBroadcast == true)
                        throw new ArgumentException("acceptBroadcast must be false when using an IPv4-mapped IPv6 address.", "acceptBroadcast");

                // Requirement: IPv4 endpoint and Dual mode are not compatible.
                if (localEP.AddressFamily == AddressFamily.InterNetwork)
                    if (dualMode == true)
                        throw new ArgumentException("Dual mode requires an IPv6 local endpoint.", "dualMode");

                try
                {
                    new SocketPermission(PermissionState.Unrestricted).Assert();
                }
                catch
                {
                }

                // An existing socket is closed only after the argument checks pass. The outer
                // catch still closes it on any failure, including those checks.
                Close();

                Socket = new Socket(localEP.AddressFamily, SocketType.Dgram, ProtocolType.Udp);

                if (dualMode == true)
                {
                    // IPv6Only must be cleared before Bind, because the socket's family scope is
                    // fixed once it is bound.
                    Socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false);
                    mIsInDualMode = true;

                    try
                    {
                        // Packet information is optional, and failing to enable it does not stop
                        // dual mode.
                        Socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true);
                    }
                    catch
                    {
                    }
                }

                Socket.Bind(localEP);

                if (acceptBroadcast)
                {
                    // Any non-zero value enables broadcast.
                    Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, -1);
                    if (localEP.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        // IPv6 has no broadcast, so broadcast reception on IPv6 joins the
                        // link-local all-nodes group FF02::1 instead.
                        Socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.AddMembership, new IPv6MulticastOption(IPAddress.Parse("FF02::1")));
                    }
                }

                // Clearing the cache makes the next version 1 trap recompute its agent address
                // from the new binding.
                mLocalIP = string.Empty;
            }
            catch
            {
                // The socket is closed and the exception rethrown, so a failed Open never leaves a
                // half-configured socket open.
                Close();
                throw;
            }
        }

        /// <summary>
        /// Creates an SNMP response message for the given <see cref="RequestMessage"/> parameter.
        /// </summary>
        /// <param name="request">An <see cref="RequestMessage"/> instance to retrieve the response for.</param>
        /// <remarks>For SNMPv3 requests, null is returned when the request has a bad privacy password, and a report is returned when the <see cref="SessionSecurity.AuthoritativeEngine"/> provides one.</remarks>
        public ResponseMessage CreateResponse(RequestMessage request)
        {
            // Callers must handle null, because a version 3 request with a bad privacy password
            // gets no reply. A report from the authoritative engine takes precedence over a normal
            // response.
            if (request.Version == SnmpVersion.Three)
            {
                if (request.Security.ReportFlag == ReportType.BadPrivacyPassword)
                    return null;
                else
                {
                    ReportMessage report = this.Security.AuthoritativeEngine.GetReport(request);
                    if (report != null)
                        return report;
                }
            }

            return new ResponseMessage(request, this);
        }

        /// <summary>
        /// Receives a <see cref="MessageBase"/> object from a connected <see cref="SnmpBase"/> object.
        /// </summary>
        /// <returns>A <see cref="MessageBase"/> instance.</returns>
        [SecuritySafeCritical]
        public MessageBase Receive()
        {
            try
            {
                new SocketPermission(PermissionState.Unrestricted).Assert();
            }
            catch
            {
            }

            // 65536 bytes exceeds the largest UDP payload, so a datagram is never truncated.
            byte[] data = new byte[65536];
            EndPoint originEP = new System.Net.IPEndPoint(Socket.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
            // This call blocks until a datagram arrives or ReceiveTimeout expires. The placeholder
            // origin is replaced by the sender's endpoint.
            int size = Socket.ReceiveFrom(data, ref originEP);
            MessageBase message = MessageBase.Create(new Segment(data, 0, size), originEP as System.Net.IPEndPoint, null, this);

            message.Origin = originEP as System.Net.IPEndPoint;
            message.Destination = Socket.LocalEndPoint as System.Net.IPEndPoint;

            message.DeliveryStatus = DeliveryStatus.Received;

            NotifyLog(message);

            return message;
        }

        /// <summary>
        /// Calls <see cref="Socket.ReceiveFromAsync"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void BeginReceive(SocketAsyncEventArgs e)
        {
            try
            {
                new SocketPermission(PermissionState.Unrestricted).Assert();
            }
            catch
            {
            }

            // A fresh buffer on every call is required. OnReceiveCompleted restarts the receive
            // before parsing, so a reused buffer would let the next datagram overwrite the one
            // being parsed.
            byte[] data = new byte[65536];
            e.SetBuffer(data, 0, data.Length);
            // ReceiveFromAsync needs a RemoteEndPoint of the socket's address family, and the
            // local address supplies it. Port zero accepts any sender.
            e.RemoteEndPoint = new System.Net.IPEndPoint((Socket.LocalEndPoint as System.Net.IPEndPoint).Address, 0);

            // A false return means the receive completed synchronously and Completed is not
            // raised, so the handler is called directly.
            if (!e.AcceptSocket.ReceiveFromAsync(e))
                OnReceiveCompleted(this, e);
        }

        /// <summary>
        /// Handles the <see cref="Socket.ReceiveFromAsync(SocketAsyncEventArgs)"/> callback method.
        /// </summary>
        /// <param name="sender">The <see cref="Socket"/> that will be notified of incoming packets.</param>
        /// <param name="e">Additional information about the operation.</param>
        protected void OnReceiveCompleted(object sender, SocketAsyncEventArgs e)
        {
            try
            {
                // The buffer, byte count and sender are copied out before BeginReceive reposts e,
                // because reposting replaces all three on e.
                byte[] data = e.Buffer;
                int bytesRead = e.BytesTransferred;
                System.Net.IPEndPoint originEP = e.RemoteEndPoint as System.Net.IPEndPoint;
                SocketError socketError = e.SocketError;

                // Keep receiving...
                if (socketError == SocketError.Success || socketError == SocketError.ConnectionReset)
                    BeginReceive(e);
                else
                    // Kill this operation if there was an error.
                    e.Dispose();

                // ConnectionReset, which on Windows UDP reports an ICMP unreachable caused by an
                // earlier send, keeps the loop alive but produces no message. OperationAborted,
                // raised when the socket is closed, ends the loop silently. Other errors end it
                // and are reported.
                if (socketError == SocketError.Success)
                {
                    MessageBase message = MessageBase.Create(new Segment(data, 0, bytesRead), originEP, null, this);
                    message.Destination = Socket.LocalEndPoint as System.Net.IPEndPoint;
                    message.DeliveryStatus = DeliveryStatus.Received;

                    NotifyLog(message);

                    // UserToken holds the callback at index 0 and the user state at index 1, as
                    // set by Agent.Start. A RequestReceived callback only gets RequestMessage
                    // instances; other message types are logged and dropped.
                    if ((e.UserToken as object[])[0] is NotificationReceived)
                        ((e.UserToken as object[])[0] as NotificationReceived)((this as Manager), message, (e.UserToken as object[])[1]);
                    else if (((e.UserToken as object[])[0]) is RequestReceived && message is RequestMessage)
                        ((e.UserToken as object[])[0] as RequestReceived)((this as Agent), message as RequestMessage, (e.UserToken as object[])[1]);
                }
                else if (socketError != SocketError.OperationAborted)
                    Marshal(new SocketException((int)socketError));
            }
            catch (Exception ex)
            {
                // Exceptions here would otherwise be raised on an I/O thread, so they are routed
                // to Marshal instead.
                Marshal(ex);
            }
        }

        /// <summary>
        /// Gets a value that indicates if the underlying <see cref="Socket"/> for this <see cref="SnmpBase"/> instance is active.
        /// </summary>
        /// <value><para><see langword="True"/> if the underlying <see cref="Socket"/> for this <see cref="SnmpBase"/> instance is active, <see langword="False"/> otherwise.</para></value>
        public bool IsActive
        {
            get
            {
                return !(Socket == null);
            }
        }

        /// <summary>
        /// Sends a message to a remote SNMP peer, using the supplied destination.
        /// </summary>
        /// <param name="message">A <see cref="MessageBase"/> instance with all custom data populated.</param>
        /// <param name="remoteEP">An <see cref="System.Net.IPEndPoint"/> to send the message to.</param>
        /// <returns>An Int32 value that represents the number of bytes sent if the message was successfully sent, 0 otherwise.</returns>
        /// <exception cref="ArgumentException"><paramref name="remoteEP"/>'s address family and the address family of the socket do not match.</exception>
        /// <exception cref="ObjectDisposedException">If the socket has been closed.</exception>
        [SecuritySafeCritical]
        public int Send(MessageBase message, System.Net.IPEndPoint remoteEP)
        {
            // A null message sends nothing and reports 0 bytes.
            if (message == null) return 0;

            try
            {
                new SocketPermission(PermissionState.Unrestricted).Assert();
            }
            catch
            {
            }

            // An instance with no socket opens itself on the wildcard address of the destination's
            // family, with broadcast enabled. A dual-mode socket accepts either family; otherwise
            // a family mismatch throws before anything is sent.
            if (Socket == null)
                Open(new Briderix.Snmp.IPEndPoint(remoteEP.AddressFamily), true);
            else if (Socket.LocalEndPoint.AddressFamily != remoteEP.AddressFamily && !mIsInDualMode)
                throw new ArgumentException("Address family of destination does not match address family of socket.", "remoteEP", new SocketException(10014));

            message.Origin = Socket.LocalEndPoint as System.Net.IPEndPoint;
            message.Destination = remoteEP;
            message.DeliveryStatus = DeliveryStatus.Sent;

            if (message is Trap1Message)
            {
                Trap1Message trap1 = (Trap1Message)message;

                if (trap1.AgentAddress == "0.0.0.0")
                {
                    if (mLocalIP == string.Empty)
                    {
                        System.Net.IPEndPoint localIP = Socket.LocalEndPoint as System.Net.IPEndPoint;

                        if (localIP.AddressFamily != AddressFamily.InterNetwork)
                            mLocalIP = "0.0.0.0";
                        else if (localIP.Address.ToString() != "0.0.0.0")
                            mLocalIP = localIP.Address.ToString();
                        else
                        {
                            System.Net.IPHostEntry host;
                            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
                            mLocalIP = "0.0.0.0";
                            foreach (IPAddress ip in host.AddressList)
                            {
                                if (ip.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    mLocalIP = ip.ToString();
                                    break;
                                }
                            }
                        }
                    }

                    trap1.AgentAddress = mLocalIP;
                }
            }
            else if (message.Version == SnmpVersion.Three)
            {
                // As an authoritative SNMP engine, engine values are always used.
                if (message.GetType() == typeof(ResponseMessage) || message is Trap2Message)
                {
                    // The exact type test leaves subclasses of ResponseMessage, such as reports
                    // returned by CreateResponse, with their own engine values. Trap2Message
                    // matches its subclasses too.
                    StandardMessage agentMessage = (StandardMessage)message;
                    agentMessage.Security.EngineId = this.Security.AuthoritativeEngine.Id;
                    agentMessage.Security.EngineTime = this.Security.AuthoritativeEngine.Time;
                    agentMessage.Security.EngineBoots = this.Security.AuthoritativeEngine.Boots;
                }
            }

            SocketAsyncEventArgs sendArgs = new SocketAsyncEventArgs();

            // Encoding happens after the origin, agent address and engine fields are set, so those
            // changes reach the wire.
            byte[] data = message.Encode();
            sendArgs.SetBuffer(data, 0, data.Length);
            sendArgs.RemoteEndPoint = remoteEP;
            sendArgs.Completed += new EventHandler<SocketAsyncEventArgs>(IOComplete);

            // On synchronous completion Completed is not raised, so the args are disposed here.
            // Otherwise IOComplete disposes them.
            if (!Socket.SendToAsync(sendArgs))
                sendArgs.Dispose();

            NotifyLog(message);

            // The encoded length is returned as soon as the send is queued; it does not confirm
            // delivery.
            return data.Length;
        }

        private void IOComplete(object Sender, SocketAsyncEventArgs e)
        {
            e.Dispose();
        }

        internal void NotifyLog(MessageBase M)
        {
            OnLog(new LogEventArgs(M));
        }

        /// <summary>
        /// Raises the <see cref="Log"/> event for a message an <see cref="SnmpSocket"/> of this entity sent or received.
        /// </summary>
        internal void RaiseMessageReceivedEvent(MessageBase message)
        {
            NotifyLog(message);
        }

        /// <summary>
        /// Runs a worker on a thread-pool thread with a socket bound to any local IPv4 address and port.
        /// </summary>
        /// <param name="worker">The method to run.</param>
        /// <param name="state">A user-payload object that is passed to the worker.</param>
        public void Start(ThreadStart worker, object state)
        {
            Start(worker, new Briderix.Snmp.IPEndPoint(IPAddress.Any, 0), state);
        }

        /// <summary>
        /// Runs a worker on a thread-pool thread with a socket bound to the given local endpoint.
        /// </summary>
        /// <param name="worker">The method to run.</param>
        /// <param name="localEP">The local endpoint to bind to.</param>
        /// <param name="state">A user-payload object that is passed to the worker.</param>
        public void Start(ThreadStart worker, System.Net.IPEndPoint localEP, object state)
        {
            Start(worker, localEP, false, state);
        }

        /// <summary>
        /// Runs a worker on a thread-pool thread with a socket bound to the given local endpoint.
        /// </summary>
        /// <param name="worker">The method to run.</param>
        /// <param name="localEP">The local endpoint to bind to.</param>
        /// <param name="dualMode"><see langword="true"/> if the socket will use both IPv4 and IPv6; otherwise, <see langword="false"/>.</param>
        /// <param name="state">A user-payload object that is passed to the worker.</param>
        public void Start(ThreadStart worker, System.Net.IPEndPoint localEP, bool dualMode, object state)
        {
            // Start returns at once. The socket is created on the worker thread, so bind failures
            // reach Marshal, not the caller.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Threader), new ComponentBase.WorkItem(worker, new object[] { localEP, dualMode, state }));
        }

        /// <summary>
        /// Occurs when a new log event is written for this <see cref="Briderix.Snmp.SnmpBase"/> instance.
        /// </summary>
        public event EventHandler<LogEventArgs> Log
        {
            add
            {
                // This is a lock-free add. If another thread changed the delegate between the read
                // and CompareExchange, the loop retries with the newer value, so no handler is
                // lost.
                EventHandler<LogEventArgs> mLogEventPrevious;
                EventHandler<LogEventArgs> mLogEventValue = mLogEvent;
                do
                {
                    mLogEventPrevious = mLogEventValue;
                    EventHandler<LogEventArgs> mLogEventCombined = (EventHandler<LogEventArgs>)Delegate.Combine(mLogEventPrevious, value);
                    mLogEventValue = System.Threading.Interlocked.CompareExchange(ref mLogEvent, mLogEventCombined, mLogEventPrevious);
                } while (mLogEventValue != mLogEventPrevious);
            }
            remove
            {
                // The same retry loop is used for removal.
                EventHandler<LogEventArgs> mLogEventPrevious;
                EventHandler<LogEventArgs> mLogEventValue = mLogEvent;
                do
                {
                    mLogEventPrevious = mLogEventValue;
                    EventHandler<LogEventArgs> mLogEventCombined = (EventHandler<LogEventArgs>)Delegate.Remove(mLogEventPrevious, value);
                    mLogEventValue = System.Threading.Interlocked.CompareExchange(ref mLogEvent, mLogEventCombined, mLogEventPrevious);
                } while (mLogEventValue != mLogEventPrevious);
            }
        }

        /// <summary>
        /// Raises the <see cref="Log"/> event.
        /// </summary>
        /// <param name="e">Provides information about SNMP packets that are logged.</param>
        protected virtual void OnLog(LogEventArgs e)
        {
            RaiseEvent(mLogEvent, e, false);
        }

        /// <summary>
        /// Calls the function specified by a <see cref="ThreadStart"/> instance with a new <see cref="SnmpSocket"/> instance. If that function throws an exception, the exception is caught and passed to <see cref="Marshal(Exception)"/>. Just before the thread exits, the <see cref="SnmpSocket"/> is closed.
        /// </summary>
        private void Threader(object WorkerStateObject)
        {
            var Mgr = WorkerStateObject as ComponentBase.WorkItem;
            SnmpSocket s = null;
            try
            {
                // Arguments are laid out as localEP, dualMode, state, matching Start.
                s = new SnmpSocket(this, Mgr.Arguments[0] as System.Net.IPEndPoint, (bool)Mgr.Arguments[1]);
                (Mgr.Handler as ThreadStart)(s, Mgr.Arguments[2]);
            }
            catch (Exception ex)
            {
                // Worker exceptions go to Marshal instead of escaping the thread-pool thread,
                // where an unhandled exception would end the process.
                Marshal(ex);
            }
            finally
            {
                // The socket is closed even when the worker throws. s stays null if the SnmpSocket
                // constructor failed.
                if (s != null)
                    s.Close();
            }
        }

        /// <summary>
        /// Disposes of any <see cref="Socket"/> instance for this <see cref="SnmpBase"/> instance.
        /// </summary>
        public void Close()
        {
            // The field is cleared before closing, so IsActive reports false at once and a second
            // Close finds nothing to close.
            Socket s = Socket;
            Socket = null;
            if (s != null)
                s.Close();
            // Clearing the static cache affects all instances.
            mLocalIP = string.Empty;
        }

        /// <summary>
        /// Populates a new <see cref="MessageEventArgs"/> instance and raises the <see cref="Message"/> event.
        /// </summary>
        /// <param name="messages">A <see cref="MessageBase"/> collection.</param>
        /// <param name="message">An error message.</param>
        /// <param name="state">A user payload that is passed to the event handler.</param>
        public void Marshal(MessageBase[] messages, string message, object state)
        {
            OnMessage(new MessageEventArgs(messages, message, state));
        }

        /// <summary>
        /// Raises the <see cref="Message"/> event.
        /// </summary>
        /// <param name="e">Provides information about the messages.</param>
        protected virtual void OnMessage(MessageEventArgs e)
        {
            RaiseEvent(mMessageEvent, e, false);
        }

        /// <summary>
        /// Occurs when <see cref="Marshal(MessageBase[], string, object)"/> is called.
        /// </summary>
        public event EventHandler<MessageEventArgs> Message
        {
            add
            {
                // This follows the same lock-free retry pattern as the Log event.
                EventHandler<MessageEventArgs> mMessageEventPrevious;
                EventHandler<MessageEventArgs> mMessageEventValue = mMessageEvent;
                do
                {
                    mMessageEventPrevious = mMessageEventValue;
                    EventHandler<MessageEventArgs> mMessageEventCombined = (EventHandler<MessageEventArgs>)Delegate.Combine(mMessageEventPrevious, value);
                    mMessageEventValue = System.Threading.Interlocked.CompareExchange(ref mMessageEvent, mMessageEventCombined, mMessageEventPrevious);
                } while (mMessageEventValue != mMessageEventPrevious);
            }
            remove 
            {
                EventHandler<MessageEventArgs> mMessageEventPrevious;
                EventHandler<MessageEventArgs> mMessageEventValue = mMessageEvent;
                do
                {
                    mMessageEventPrevious = mMessageEventValue;
                    EventHandler<MessageEventArgs> mMessageEventCombined = (EventHandler<MessageEventArgs>)Delegate.Remove(mMessageEventPrevious, value);
                    mMessageEventValue = System.Threading.Interlocked.CompareExchange(ref mMessageEvent, mMessageEventCombined, mMessageEventPrevious);
                } while (mMessageEventValue != mMessageEventPrevious);
            }
        }
    }
}
