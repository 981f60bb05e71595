#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Net;

#endregion

namespace Cysaren.ServerSentinel.Devices
{
    /// <summary>
    ///     To send commands suitably and get real device status use <a href="http://www.netio-products.com/files/NetioPowerCableProtocol_v10.pdf">
    ///         Netio 230B
    ///         Protocol v1.0
    ///     </a>
    /// </summary>
    [SentinelObject(HelpUrl = "Hardware_NETIO230BNetworkPowerSocket.html")]
    public class Netio230B : DeviceBase, IHasCredential, IDescriptive, IEquatable<Netio230B>
    {
        #region Properties

        private Credential _credential;

        /// <summary>
        ///     Gets or sets the way the device is contacted
        /// </summary>
        public Netio230BConnectionMode ConnectionMode { get; set; }

        /// <summary>
        ///     Gets or sets the credential used to log in to the device
        /// </summary>
        [XmlIgnore]
        [DataMember]
        public Credential Credential
        {
            get
            {
                return _credential;
            }
            set
            {
                _credential = value;
                // Keeps CredentialGuid in step with the object. Assigning null clears the id. XML
                // serialization stores only the Guid because Credential itself is XmlIgnore.
                CredentialGuid = value != null ? value.Guid : default(Guid?);
            }
        }

        /// <summary>
        ///     Gets or sets the identifier of <see cref="Credential" />
        /// </summary>
        [XmlElement("Credential")]
        [Browsable(false)]
        public Guid? CredentialGuid { get; set; }

        /// <summary>
        ///     Gets or sets the port of the device
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        ///     Gets or sets the host of the device
        /// </summary>
        public string Host { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        ///     ctor
        /// </summary>
        public Netio230B()
        {
        }

        /// <summary>
        ///     ctor
        /// </summary>
        public Netio230B(string pHost, int pPort, Credential pCredential)
        {
            // Assigned through the property so CredentialGuid is filled in as well.
            Credential = pCredential;
            Port = pPort;
            Host = pHost;
        }

        #endregion

        #region IHostable Members

        /// <summary>
        ///     Get status of specific port on device.
        /// </summary>
        /// <param name="pPortNumber">Port number to get</param>
        /// <returns>Port status (<see cref="SwitchPowerOperations" />)</returns>
        /// <exception cref="InvalidOperationException">
        ///     Connection mode of device is not <see cref="Netio230BConnectionMode.Tcp" /> or
        ///     <see cref="Netio230BConnectionMode.Http" />
        /// </exception>
        /// <remarks>
        ///     Note: Device can handle only one session (TCP or HTTP), so make sure that no other application can handle
        ///     device just before check
        /// </remarks>
        public SwitchPowerOperations GetPortStatus(int pPortNumber)
        {
            switch (ConnectionMode)
            {
                case Netio230BConnectionMode.Tcp:
                    // Port numbers are 1-based: port 1 reads list index 0. A number outside the
                    // list throws from the indexer.
                    return GetPortStatusesByTcp()[pPortNumber - 1];
                case Netio230BConnectionMode.Http:
                    return GetPortStatusesByHttp()[pPortNumber - 1];
                case Netio230BConnectionMode.None:
                    throw new InvalidOperationException(LangResources.ConnectionModeIsNotSet.FormatString(ConnectionMode));
                default:
                    throw new InvalidOperationException(LangResources.ConnectionModeIsNotSet.FormatString(ConnectionMode));
            }
        }

        /// <summary>
        ///     Get statuses of all ports on device.
        /// </summary>
        /// <returns>Readonly list (<see cref="System.Collections.ObjectModel.ReadOnlyCollection{T}" />) of port statuses</returns>
        /// <exception cref="InvalidOperationException">
        ///     Connection mode of device is not <see cref="Netio230BConnectionMode.Tcp" /> or
        ///     <see cref="Netio230BConnectionMode.Http" />
        /// </exception>
        /// <remarks>
        ///     Note: Device can handle only one session (TCP or HTTP), so make sure that no other application can handle
        ///     device just before check
        /// </remarks>
        public IList<SwitchPowerOperations> GetPortStatuses()
        {
            switch (ConnectionMode)
            {
                case Netio230BConnectionMode.Tcp:
                    {
                        return GetPortStatusesByTcp();
                    }

                case Netio230BConnectionMode.Http:
                    {
                        return GetPortStatusesByHttp();
                    }

                case Netio230BConnectionMode.None:
                    {
                        throw new InvalidOperationException(LangResources.ConnectionModeIsNotSet.FormatString(ConnectionMode));
                    }

                default:
                    {
                        throw new InvalidOperationException(LangResources.ConnectionModeIsNotSet.FormatString(ConnectionMode));
                    }
            }
        }

        private IList<SwitchPowerOperations> GetPortStatusesByTcp()
        {
            using (var tcpClient = new TcpClient())
            {
                TcpConnect(tcpClient);

                TcpWriteAndReadResponse(tcpClient, GetAuthenticationHeaderAsString());

                // Four characters from offset 4 of the reply are read as one flag per socket. '1'
                // means On and anything else means Off, so "1010" gives On, Off, On, Off.
                var readResponse = TcpWriteAndReadResponse(tcpClient, "port list get").Substring(4, 4);
                return readResponse.Select(c => c.Equals('1') ? SwitchPowerOperations.On : SwitchPowerOperations.Off).ToList();
            }
        }

        private IList<SwitchPowerOperations> GetPortStatusesByHttp()
        {
            using (var http = new HttpClient())
            {
                var response = http.GetAsync(GetHttpUri("port.cfg")).Result;
                // Seven characters from offset 6 have their separators removed. For example,
                // "1;0;1;0" becomes "1010", one flag per socket.
                var readResponse = response.Content.ReadAsStringAsync().Result.Substring(6, 7).Replace(";", string.Empty);
                return readResponse.Select(c => c.Equals('1') ? SwitchPowerOperations.On : SwitchPowerOperations.Off).ToList();
            }
        }

        /// <summary>
        ///     Set statuses of all ports on device
        /// </summary>
        /// <param name="pState1">State of port 1 to set</param>
        /// <param name="pState2">State of port 2 to set</param>
        /// <param name="pState3">State of port 3 to set</param>
        /// <param name="pState4">State of port 4 to set</param>
        /// <remarks>
        ///     Note: Device can handle only one session (TCP or HTTP), so make sure that no other application can handle
        ///     device just before check
        /// </remarks>
        public void SetPortStatuses(SwitchPowerOperations pState1, SwitchPowerOperations pState2, SwitchPowerOperations pState3,
                                    SwitchPowerOperations pState4)
        {
            // Modes other than Tcp and Http, including None, do nothing here, whereas the status
            // getters throw.
            switch (ConnectionMode)
            {
                case Netio230BConnectionMode.Tcp:
                    SetPortStatusesByTcp(pState1, pState2, pState3, pState4);
                    break;
                case Netio230BConnectionMode.Http:
                    SetPortStatusesByHttp(pState1, pState2, pState3, pState4);
                    break;
            }
        }

        private void SetPortStatusesByTcp(SwitchPowerOperations pState1, SwitchPowerOperations pState2, SwitchPowerOperations pState3,
                                          SwitchPowerOperations pState4)
        {
            // Each state becomes one token through ConvertSetToString. For example, On, Off, Off,
            // On gives "port list 1 0 0 1".
            TcpWriteRequestWithoutResponse("port list {0} {1} {2} {3}".FormatString(ConvertSetToString(pState1), ConvertSetToString(pState2), ConvertSetToString(pState3), ConvertSetToString(pState4)));
        }

        private void SetPortStatusesByHttp(SwitchPowerOperations pState1, SwitchPowerOperations pState2, SwitchPowerOperations pState3,
                                           SwitchPowerOperations pState4)
        {
            GetRequestByHttp("port.cfg?pcl={0},{1},{2},{3};pt=l".FormatString(ConvertSetToString(pState1), ConvertSetToString(pState2), ConvertSetToString(pState3), ConvertSetToString(pState4)));
        }

        /// <summary>
        ///     Set status of specific port on device.
        /// </summary>
        /// <param name="pPortNumber">Port number to set</param>
        /// <param name="pPortState">Port status (<see cref="SwitchPowerOperations" />) to set</param>
        /// <remarks>
        ///     Note: Device can handle only one session (TCP or HTTP), so make sure that no other application can handle
        ///     device just before check
        /// </remarks>
        public void SetPortStatus(int pPortNumber, SwitchPowerOperations pPortState)
        {
            switch (ConnectionMode)
            {
                case Netio230BConnectionMode.Tcp:
                    SetPortStatusByTcp(pPortNumber, pPortState);
                    break;
                case Netio230BConnectionMode.Http:
                    SetPortStatusByHttp(pPortNumber, pPortState);
                    break;
            }
        }

        private void SetPortStatusByHttp(int pPortNumber, SwitchPowerOperations pPortState)
        {
            GetRequestByHttp("port.cfg?p{0}={1}".FormatString(pPortNumber, pPortState == SwitchPowerOperations.On ? '1' : '0'));
        }

        private void SetPortStatusByTcp(int pPortNumber, SwitchPowerOperations pPortState)
        {
            string command = "port list " + Enumerable.Range(1, 4).Select(i1 => i1 == pPortNumber ? pPortState == SwitchPowerOperations.On ? "1" : "0" : "2").ToString(string.Empty);
            TcpWriteRequestWithoutResponse(command);
        }

        /// <summary>
        /// Every request opens its own connection, reads the greeting, logs in, then sends.
        /// Disposing the client closes the session, so no session outlives a call.
        /// </summary>
        private void TcpWriteRequestWithoutResponse(string pRequest)
        {
            using (var tcpClient = new TcpClient())
            {
                TcpConnect(tcpClient);

                TcpWriteAndReadResponse(tcpClient, GetAuthenticationHeaderAsString());
                TcpWriteAndReadResponse(tcpClient, pRequest);
            }
        }

        private void GetRequestByHttp(string pRequest)
        {
            using (var client = new HttpClient())
            {
                var message = client.GetAsync(GetHttpUri(pRequest)).Result;
                if (!message.IsSuccessStatusCode)
                {
                    throw new InvalidOperationException(message.ReasonPhrase);
                }
            }
        }

        /// <summary>
        ///     Restore the power for a specific time for connected to a socket device.
        /// </summary>
        /// <param name="pPortToChange">The port (VAR2) in range 1 to 4</param>
        /// <param name="pTimeout">Set the time (VAR1) for the port to be not powered in range 0 to 99.</param>
        /// <remarks>
        ///     Note: Device can handle only one session (tcp or http), so make sure that no other application can handle
        ///     device just before check
        /// </remarks>
        public void SetInterruptTcp(int pPortToChange, int pTimeout)
        {
            using (var tcpClient = new TcpClient())
            {
                TcpConnect(tcpClient);

                TcpWriteAndReadResponse(tcpClient, GetAuthenticationHeaderAsString());
                // The current state of the port is read first. The text between the first pair of
                // double quotes is sent back together with the timeout. A reply without a quote
                // makes readResponse[1] throw IndexOutOfRangeException.
                var readResponse = TcpWriteAndReadResponse(tcpClient, string.Format(CultureInfo.InvariantCulture, "port {0} get", pPortToChange)).Split('"');
                TcpWriteAndReadResponse(tcpClient, string.Format(CultureInfo.InvariantCulture, "port {0} {1} {2}", pPortToChange, readResponse[1], pTimeout));
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        ///     Tcp write request and read response
        /// </summary>
        private static string TcpWriteAndReadResponse(TcpClient pClient, string pMessage)
        {
            // leaveOpen is true, so disposing the writer flushes the line without closing the
            // network stream that the following reads still need.
            using (var writer = new StreamWriter(pClient.GetStream(), Encoding.ASCII, pClient.SendBufferSize, true))
            {
                writer.WriteLine(pMessage);
            }
            using (var reader = new StreamReader(pClient.GetStream(), Encoding.ASCII, false, pClient.ReceiveBufferSize, true))
            {
                var result = reader.ReadLine();
                // Any reply not starting with "250" throws, with the reply as the message. A null
                // reply at end of stream throws NullReferenceException instead.
                if (!result.StartsWith("250", StringComparison.Ordinal))
                    throw new InvalidOperationException(result);
                return result;
            }
        }

        /// <summary>
        ///     Tcp connect to device and read header
        /// </summary>
        private string TcpConnect(TcpClient pClient)
        {
            // The greeting line is read and discarded before login. Without this, the next read
            // would return the greeting instead of the login reply.
            pClient.Connect(Host, Port);
            using (var reader = new StreamReader(pClient.GetStream(), Encoding.ASCII, false, pClient.ReceiveBufferSize, true))
            {
                return reader.ReadLine();
            }
        }

        private string GetAuthenticationHeaderAsString()
        {
            // Username and password go over the wire as plain text. Credential must be set, or a
            // NullReferenceException is thrown.
            return "login {0} {1}".FormatString(Credential.Username, Credential.PasswordPlain);
        }

        private Uri GetHttpUri(string pOperationExpression)
        {
            return new Uri("http://{0}:{1}/netio.cgi?F=-&pass={3}&{4}".FormatString(Host, Port, Credential.Username, Credential.PasswordPlain, pOperationExpression), UriKind.Absolute);
        }

        /// <summary>
        ///     Convert <see cref="SwitchPowerOperations" /> to string
        /// </summary>
        private static string ConvertSetToString(SwitchPowerOperations pState)
        {
            // Interrupt maps to "x" and None to "2". Any undefined enum value throws.
            switch (pState)
            {
                case SwitchPowerOperations.On:
                    return "1";
                case SwitchPowerOperations.Off:
                    return "0";
                case SwitchPowerOperations.Interrupt:
                    return "x";
                case SwitchPowerOperations.None:
                    return "2";
                default:
                    throw new ArgumentOutOfRangeException("pState", pState, null);
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        ///     Indicate whether the current object is equal to the parameter
        /// </summary>
        public bool Equals(Netio230B pOther)
        {
            if (pOther == null)
            {
                return false;
            }

            // && binds tighter than ||, so the same reference short-circuits to true and all field
            // checks apply otherwise.
            return ReferenceEquals(this, pOther) ||
                   base.Equals(pOther) &&
                   ConnectionMode == pOther.ConnectionMode &&
                   Equals(Credential, pOther.Credential) &&
                   Port == pOther.Port &&
                   string.Equals(Host, pOther.Host);
        }

        /// <summary>
        ///     Indicate whether the current object is equal to the parameter
        /// </summary>
        public override bool Equals(object pObj)
        {
            if (pObj == null)
            {
                return false;
            }
            // The exact type must match, so a subclass instance never equals a Netio230B.
            return ReferenceEquals(this, pObj) || pObj.GetType() == GetType() && Equals((Netio230B)pObj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 chain wrap on overflow instead of throwing. The
            // hash is built from settable properties, so changing one while the object sits in a
            // hash set makes it unfindable.
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ ((int)ConnectionMode);
                hashCode = (hashCode * 397) ^ (Credential != null ? Credential.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Port;
                hashCode = (hashCode * 397) ^ (Host != null ? Host.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
