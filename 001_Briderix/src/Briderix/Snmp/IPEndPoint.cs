using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Briderix.Snmp
{
    /// <summary>
    /// Represents a network endpoint as an IP address and a port number. Provides support for DNS host names and port ranges.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class extends <see cref="System.Net.IPEndPoint"/> by providing support for DNS host names and port ranges. The <see cref="Port"/> and <see cref="Address"/> properties work identically to their equivalents in the base class. The new <see cref="HostNameOrAddress"/> and <see cref="HostNameOrAddressColonPort"/> properties convert the endpoint to a human-readable string of the format "hostname:port".
    /// </para>
    /// <para>
    /// <i>Hostname Support</i>
    /// </para>
    /// <para>
    /// When a constructor with a <i>hostNameOrAddress</i> parameter is used, or the <see cref="HostNameOrAddress"/> property is set, the value is resolved to an IP address. A numeric IP address is used as it is; otherwise the hostname is converted with IDN rules and resolved with the standard .NET <see cref="System.Net.Dns"/> class, and the first address that matches the requested <see cref="System.Net.Sockets.AddressFamily"/> is used. If no such address is found, a <see cref="SocketException"/> is thrown.
    /// </para>
    /// <para>
    /// <i>Port Ranges</i>
    /// </para>
    /// <para>
    /// When an <b>IPEndPoint</b> with a non-zero <see cref="Range"/> is used as a local endpoint to bind to, binding is attempted on <see cref="Port"/> first, then on each following port up to <see cref="Port"/> plus <see cref="Range"/>, stopping at the first port that succeeds.
    /// </para>
    /// </remarks>
    /// <example>
    /// <para>
    /// This example creates two endpoints: one with a hostname and a range of ports, and one with a numeric
    /// address and a range of ports.
    /// </para>
    /// <code>
    /// IPEndPoint ipEndPoint, ipEndPoint2;
    /// ipEndPoint = new IPEndPoint("example.com", AddressFamily.InterNetworkV6, 80, 5);
    /// ipEndPoint2 = new IPEndPoint("127.0.0.1", "0.0.0.0", 0, 100);
    /// </code>
    /// </example>
    public class IPEndPoint : System.Net.IPEndPoint
    {
        /// <summary>
        /// Contains the number of additional ports that follow <see cref="System.Net.IPEndPoint.Port"/> in the range of IP ports.
        /// </summary>
        /// <remarks>
        /// If this value is zero, no port range is provided. This member has the same effect as using the <see cref="IPEndPoint(System.Net.IPAddress,int,int)"/> (IPAddress,int,int) constructor.
        /// </remarks>
        public int Range;

        /// <summary>
        /// Contains a string that represents the hostname or IP address.
        /// </summary>
        /// <remarks>
        /// This value is empty unless it was set by a constructor with a <i>hostNameOrAddress</i> parameter or by the <see cref="HostNameOrAddress"/> property.
        /// </remarks>
        private string mHostNameOrAddress = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the default port and address values.
        /// </summary>
        /// <remarks>
        /// This overload of the constructor creates an endpoint that consists of the <see cref="IPAddress.Any"/> address (0.0.0.0) and the <see cref="System.Net.IPEndPoint.Port"/> 0 (zero).
        /// </remarks>
        public IPEndPoint() : base(IPAddress.Any, 0)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the default port and address values, for a given <see cref="System.Net.Sockets.AddressFamily"/>.
        /// </summary>
        /// <param name="addressFamily">A <see cref="System.Net.Sockets.AddressFamily"/> to retrieve the IP endpoint for.</param>
        /// <remarks>
        /// The endpoint consists of the <see cref="IPAddress.Any"/> address (0.0.0.0) for <see cref="AddressFamily.InterNetwork"/>, or <see cref="IPAddress.IPv6Any"/> (::) otherwise, and the <see cref="System.Net.IPEndPoint.Port"/> 0 (zero).
        /// </remarks>
        public IPEndPoint(AddressFamily addressFamily) : base((addressFamily == AddressFamily.InterNetwork) ? IPAddress.Any : IPAddress.IPv6Any, 0)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given IP address and port number.
        /// </summary>
        /// <param name="address">The <see cref="System.Net.IPAddress"/> component of the endpoint. Can be IPv6.</param>
        /// <param name="port">The IP <see cref="System.Net.IPEndPoint.Port"/> of the endpoint.</param>
        public IPEndPoint(IPAddress address, int port) : base(address, port)
        {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given IP address and a range of port numbers.
        /// </summary>
        /// <param name="address">The <see cref="System.Net.IPAddress"/> component of the endpoint. Can be IPv6.</param>
        /// <param name="port">The <b>start</b> of the IP <see cref="System.Net.IPEndPoint.Port"/> range of the endpoint.</param>
        /// <param name="range">The number of additional ports that follow <paramref name="port"/> in the range.</param>
        public IPEndPoint(IPAddress address, int port, int range) : base(address, port)
        {
            // Range counts extra ports after Port, so port 5000 with range 3 lets binding try 5000
            // through 5003.
            Range = range;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given hostname or IP address.
        /// </summary>
        /// <param name="hostNameOrAddress">The hostname or IP address.</param>
        public IPEndPoint(string hostNameOrAddress) : base(HostToIP(hostNameOrAddress, AddressFamily.InterNetwork), 0)
        {
            // The port is zero, and the name resolves only to an IPv4 address.
            mHostNameOrAddress = hostNameOrAddress;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given hostname or IP address, and port number.
        /// </summary>
        /// <param name="hostNameOrAddress">The hostname or IP address.</param>
        /// <param name="port">The <see cref="System.Net.IPEndPoint.Port"/> of the endpoint. Must be between <see cref="System.Net.IPEndPoint.MinPort"/> and <see cref="System.Net.IPEndPoint.MaxPort"/>.</param>
        public IPEndPoint(string hostNameOrAddress, int port) : base(HostToIP(hostNameOrAddress, AddressFamily.InterNetwork), port)
        {
            mHostNameOrAddress = hostNameOrAddress;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given hostname or IP address, port number, and <see cref="System.Net.Sockets.AddressFamily"/>.
        /// </summary>
        /// <param name="hostNameOrAddress">The hostname or IP address.</param>
        /// <param name="addressFamily">The <see cref="System.Net.Sockets.AddressFamily"/> of the endpoint, and for hostname resolution, if applicable.</param>
        /// <param name="port">The <see cref="System.Net.IPEndPoint.Port"/> of the endpoint. Must be between <see cref="System.Net.IPEndPoint.MinPort"/> and <see cref="System.Net.IPEndPoint.MaxPort"/>.</param>
        public IPEndPoint(string hostNameOrAddress, AddressFamily addressFamily, int port) : base(HostToIP(hostNameOrAddress, addressFamily), port)
        {
            mHostNameOrAddress = hostNameOrAddress;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given hostname or IP address, port number, address family and port range.
        /// </summary>
        /// <param name="hostNameOrAddress">The hostname or IP address.</param>
        /// <param name="addressFamily">The <see cref="System.Net.Sockets.AddressFamily"/> of the endpoint.</param>
        /// <param name="port">The <b>start</b> of the IP <see cref="System.Net.IPEndPoint.Port"/> range of the endpoint.</param>
        /// <param name="range">The number of additional ports that follow <paramref name="port"/> in the range.</param>
        public IPEndPoint(string hostNameOrAddress, AddressFamily addressFamily, int port, int range) : base(HostToIP(hostNameOrAddress, addressFamily), port)
        {
            mHostNameOrAddress = hostNameOrAddress;
            Range = range;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IPEndPoint"/> class with the given hostname, IP address, a port number and a range of ports.
        /// </summary>
        /// <param name="hostNameOrAddress">The hostname or IP address.</param>
        /// <param name="address">The <see cref="System.Net.IPAddress"/> component of the endpoint. Can be IPv6.</param>
        /// <param name="port">The <b>start</b> of the IP <see cref="System.Net.IPEndPoint.Port"/> range of the endpoint.</param>
        /// <param name="range">The number of additional ports that follow <paramref name="port"/> in the range.</param>
        public IPEndPoint(string hostNameOrAddress, string address, int port, int range) : base(IPAddress.Parse(address), port)
        {
            // The name is stored as a label only; it is neither resolved nor checked against the
            // parsed address.
            mHostNameOrAddress = hostNameOrAddress;
            Range = range;
        }
        /// <summary>
        /// Gets or sets a human-readable string value that represents the hostname or IP address.
        /// </summary>
        /// <value>A <see cref="string"/> value.</value>
        /// <remarks>
        /// Setting this property resolves the value to an IP address of the endpoint's <see cref="System.Net.IPEndPoint.AddressFamily"/> and updates <see cref="Address"/>. Because a DNS lookup may take some time, storing a numeric IP address is faster than storing a DNS name.
        /// </remarks>
        public string HostNameOrAddress
        {
            get
            {
                return mHostNameOrAddress;
            }
            set
            {
                // The value is resolved before the text is stored, so a failed lookup throws with
                // Address and the stored name both unchanged. The current family is used, so a
                // name cannot move the endpoint from IPv4 to IPv6 or back.
                Address = HostToIP(value, AddressFamily);
                mHostNameOrAddress = value;
            }
        }
        /// <summary>
        /// Gets a human-readable string value that represents the hostname or IP address, and the port, separated by a colon.
        /// </summary>
        /// <value>A <see cref="string"/> value.</value>
        /// <remarks>
        /// A hostname or address that contains a colon, such as an IPv6 address, is enclosed in square brackets.
        /// </remarks>
        public string HostNameOrAddressColonPort      
        {
            get
            {
                // Names containing a colon, such as IPv6 addresses, get brackets so the port
                // separator stays unambiguous: "fe80::1" with port 161 gives "[fe80::1]:161". Each
                // bracket is added only if it is missing.
                if (mHostNameOrAddress.Contains(":") == true)
                {
                    mHostNameOrAddress.Trim();
                    StringBuilder sb = new StringBuilder();
                    if (mHostNameOrAddress.StartsWith("[", false, CultureInfo.InvariantCulture) == false)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", "[");
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", mHostNameOrAddress);
                    if (mHostNameOrAddress.EndsWith("]", false, CultureInfo.InvariantCulture) == false)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0}", "]");
                    return sb.ToString() + ":" + Port.ToString(CultureInfo.InvariantCulture);
                }

                // An endpoint built from an IPAddress has an empty name, which gives ":161" for
                // port 161.
                return mHostNameOrAddress + ":" + Port.ToString();
            }
        }
        /// <summary>
        /// Gets or sets the port number of the endpoint.
        /// </summary>
        /// <value>An Int32 that contains the port number for the endpoint. The value can be from <see cref="System.Net.IPEndPoint.MinPort"/> to <see cref="System.Net.IPEndPoint.MaxPort"/> inclusive.</value>
        public new int Port
        {
            // The new modifier hides the base member only for references typed as this class. Both
            // accessors forward to the base, so behaviour is the same either way.
            get
            {
                    return base.Port;
            }
            set
            {
                base.Port = value;
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="System.Net.IPAddress"/> of the endpoint.
        /// </summary>
        /// <value>An <see cref="System.Net.IPAddress"/> instance.</value>
        public new IPAddress Address
        {
            get
            {
                    return base.Address;
            }
            set
            {
                base.Address = value;
            }
        }

        /// <summary>
        /// Resolves a name or numeric address to one IPAddress. A numeric string returns at once
        /// whatever its family, so addressFamily only filters DNS results. A name that resolves to
        /// no address of that family throws SocketException.
        /// </summary>
        private static IPAddress HostToIP(string hostNameOrAddress, AddressFamily addressFamily)
        {
            IPAddress address;
            if (IPAddress.TryParse(hostNameOrAddress, out address))
                return address;

            // IdnMapping.GetAscii throws on an empty string, so null and empty values skip
            // conversion and go to Dns unchanged. Non-ASCII labels become their ASCII form before
            // lookup.
            if (!string.IsNullOrEmpty(hostNameOrAddress))
                hostNameOrAddress = new IdnMapping().GetAscii(hostNameOrAddress);

            IPAddress[] addresses = Dns.GetHostAddresses(hostNameOrAddress);
            // The first match in DNS order wins; later addresses of the same family are never
            // tried.
            foreach (IPAddress item in addresses)
            {
                if (item.AddressFamily == addressFamily)
                    return item;
            }

            throw new SocketException(11001);
        }
    }
}
