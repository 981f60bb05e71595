using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Permissions;

namespace Briderix.Snmp
{
    /// <summary>
    /// Provides a variety of options that may be used to alter the operation of sockets.
    /// </summary>
    public class SocketOption
    {
        /// <summary>
        /// Encapsulates a <see cref="SocketBase"/> instance.
        /// </summary>
        [System.NonSerialized]
        internal SocketBase owner;

        /// <summary>
        /// Contains the value of the <see cref="SendTimeout"/> property.
        /// </summary>
        private int mSendTimeout = 0;

        /// <summary>
        /// Contains the value of the <see cref="ExclusiveAddressUse"/> property.
        /// </summary>
        private bool mExclusiveAddressUse = false;

        /// <summary>
        /// Contains the value of the <see cref="ReuseAddress"/> property.
        /// </summary>
        private bool mReuseAddress = false;

        /// <summary>
        /// Contains the value of the <see cref="ReceiveTimeout"/> property
        /// </summary>
        internal int receiveTimeoutValue = 0;

        /// <summary>
        /// Contains the value of the <see cref="ReceiveBufferSize"/> property.
        /// </summary>
        /// <value>Contains an <see cref="System.Int32"/> value.</value>
        /// <remarks>The default value is 32768 bytes (32 KB).</remarks>
        private int mReceiveBufferSize = 32768;

        /// <summary>
        /// Contains the value of the <see cref="SendBufferSize"/> property.
        /// </summary>
        /// <value>Contains an <see cref="System.Int32"/> value.</value>
        /// <remarks>The default value is 8192 bytes (8 KB).</remarks>
        private int mSendBufferSize = 8192;

        /// <summary>
        /// Contains the <see cref="System.Net.IPEndPoint"/> this instance will to bind to.
        /// </summary>
        /// <remarks>The default is a new <see cref="IPEndPoint"/> with the <see cref="IPAddress.Any"/> address and port 0 (zero).</remarks>
        internal System.Net.IPEndPoint localEndPoint = new IPEndPoint();

        /// <summary>
        /// Creates a new <see cref="SocketOption"/> instance with a passed <see cref="SocketBase"/> instance.
        /// </summary>
        /// <param name="SocketBase">The <see cref="SocketBase"/> to set options against.</param>
        internal SocketOption(SocketBase SocketBase)
        {
            // The owner's Socket may be null until it is opened, so every property checks it
            // before touching the socket.
            owner = SocketBase;
        }

        /// <summary>
        /// Applies all socket options to the <see cref="Socket"/> encapsulated in this instance of the <see cref="SocketOption"/> class, and binds it to the local endpoint.
        /// </summary>
        internal void ApplySettings()
        {
            // Reassigning each cached value pushes it onto the newly created socket, since the
            // setters touch the socket only once owner.Socket is set. This must run before Bind:
            // ExclusiveAddressUse cannot be changed on a bound socket, and ReuseAddress only
            // affects binds made after it.
            ReceiveBufferSize = mReceiveBufferSize;
            SendTimeout = mSendTimeout;
            SendBufferSize = mSendBufferSize;
            ExclusiveAddressUse = mExclusiveAddressUse;
            ReuseAddress = mReuseAddress;
            ReceiveTimeout = receiveTimeoutValue;

            // The upper bound is inclusive: Port 5000 with Range 3 gives 5003, so four ports are
            // tried. A plain System.Net.IPEndPoint has no range, so only its own port is tried.
            int finalPort = localEndPoint.Port;

            if (localEndPoint is Briderix.Snmp.IPEndPoint)
                finalPort += (localEndPoint as Briderix.Snmp.IPEndPoint).Range;

            try
            {
                // The assert is best effort; if it throws, binding proceeds under the caller's own
                // permissions.
                new SocketPermission(PermissionState.Unrestricted).Assert();
            }
            catch
            {
            }

            for (int port = localEndPoint.Port; port <= finalPort; port++)
            {
                try
                {
                    // Each attempt binds a fresh endpoint with no range, keeping the configured
                    // address and changing only the port.
                    owner.Socket.Bind(new Briderix.Snmp.IPEndPoint(localEndPoint.Address, port));
                }
                catch (System.Exception)
                {
                    // Failures before the last port are swallowed and the next port is tried; only
                    // the final port's exception reaches the caller. Ports above MaxPort fail in
                    // the endpoint constructor and count as failed attempts.
                    if (port == finalPort)
                        throw;
                    continue;
                }

                // The loop stops at the first port that binds.
                break;
            }
        }

        /// <summary>
        /// Calls <see cref="System.Net.Sockets.Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, int)"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, int OptionValue)
        {
            try
            {
                // The assert is best effort, and a failure to assert is ignored.
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }

            owner.Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Calls <see cref="System.Net.Sockets.Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, bool)"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, bool OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            owner.Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// Calls <see cref="System.Net.Sockets.Socket.SetSocketOption(SocketOptionLevel, SocketOptionName, byte[])"/> with appropriate security
        /// </summary>
        [SecuritySafeCritical]
        internal void SetOption(SocketOptionLevel OptionLevel, SocketOptionName OptionName, byte[] OptionValue)
        {
            try
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Assert();

            }
            catch
            {
            }
            owner.Socket.SetSocketOption(OptionLevel, OptionName, OptionValue);
        }

        /// <summary>
        /// <para>Gets or sets a <see cref="System.Boolean"/> value that specifies whether the socket has exclusive access to its port, so that no other socket can bind to it.</para>
        /// </summary>
        public bool ExclusiveAddressUse
        {
            get
            {
                // With a live socket the getter reads the socket, not the cached field. Before the
                // socket exists it returns the value that ApplySettings will apply.
                if (owner.Socket != null)
                    return owner.Socket.ExclusiveAddressUse;
                return mExclusiveAddressUse;
            }
            set
            {
                // The cached value is stored first so it survives until ApplySettings even when no
                // socket exists yet.
                mExclusiveAddressUse = value;
                if (owner.Socket != null)
                    owner.Socket.ExclusiveAddressUse = value;
            }
        }

        /// <summary>
        /// <para>Gets or sets a value that specifies the size of the receive buffer for this instance of the <see cref="SocketBase"/> class.</para>
        /// </summary>
        /// <value><para>The size in bytes of the receive buffer for this instance of the <see cref="SocketBase"/> class.</para></value>
        /// <exception cref="System.Net.Sockets.SocketException">An error occurred when accessing the socket.</exception>
        public int ReceiveBufferSize
        {
            get
            {
                if (owner.Socket != null)
                    return (int)owner.Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer);
                return mReceiveBufferSize;
            }
            set
            {
                mReceiveBufferSize = value;
                if (owner.Socket != null)
                    SetOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, mReceiveBufferSize);
            }
        }

        /// <summary>
        /// <para>Gets or a sets a value that specifies the amount of time after which a synchronous receive call will time out.</para>
        /// </summary>
        /// <value><para>An <see cref="System.Int32"/> value that specifies the time-out value, in milliseconds. The default value is 0, which indicates an infinite time-out period.</para></value>
        /// <exception cref="System.Net.Sockets.SocketException">An error occurred when accessing the socket.</exception>
        public virtual int ReceiveTimeout
        {
            get
            {
                if (owner.Socket != null)
                    return (int)owner.Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout);
                return receiveTimeoutValue;
            }
            set
            {
                receiveTimeoutValue = value;
                if (owner.Socket != null)
                    SetOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, receiveTimeoutValue);
            }
        }

        /// <summary>
        /// <para>Gets or sets a <see cref="System.Boolean"/> value that specifies whether the socket may be bound to an address that is already in use.</para>
        /// </summary>
        /// <value><para><see langword="True"/> if the socket may be bound to an address that is already in use; otherwise, <see langword="False"/>.</para><para>The default is <see langword="False"/>.</para></value>
        /// <exception cref="System.Net.Sockets.SocketException">An error occurred when accessing the socket.</exception>
        public bool ReuseAddress
        {
            get
            {
                if (owner.Socket != null)
                    return (int)owner.Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress) != 0;
                return mReuseAddress;
            }
            set
            {
                mReuseAddress = value;
                if (owner.Socket != null)
                    SetOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, mReuseAddress);
            }
        }

        /// <summary>
        /// <para>Gets or sets a value that specifies the size of the send buffer for this instance of the <see cref="SocketBase"/> class.</para>
        /// </summary>
        /// <value><para>The size in bytes of the send buffer for this instance of the <see cref="SocketBase"/> class.</para></value>
        /// <exception cref="System.Net.Sockets.SocketException">An error occurred when accessing the socket.</exception>
        public int SendBufferSize
        {
            get
            {
                if (owner.Socket != null)
                    return (int)owner.Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer);
                return mSendBufferSize;
            }
            set
            {
                mSendBufferSize = value;
                if (owner.Socket != null)
                    SetOption(SocketOptionLevel.Socket, SocketOptionName.SendBuffer, mSendBufferSize);
            }
        }

        /// <summary>
        /// <para>Gets or sets a value that specifies the amount of time after which a synchronous send call will time out.</para>
        /// </summary>
        /// <value><para>An <see cref="System.Int32"/> value that specifies the time-out value, in milliseconds. The default value is 0, which indicates an infinite time-out period.</para></value>
        /// <exception cref="System.Net.Sockets.SocketException">An error occurred when accessing the socket.</exception>
        public int SendTimeout
        {
            get
            {
                if (owner.Socket != null)
                    return (int)owner.Socket.GetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout);
                return mSendTimeout;
            }
            set
            {
                mSendTimeout = value;
                if (owner.Socket != null)
                    SetOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, mSendTimeout);
            }
        }
    }
}
