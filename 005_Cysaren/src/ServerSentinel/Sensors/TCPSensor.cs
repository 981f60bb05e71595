using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Properties;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Sensor which checks whether a TCP server is available.
    /// </summary>
    [JoinedSubclass(ExtendsType = typeof(SocketSensor))]
    [Key(Column = "SocketSensor_Id")]
    [DataContract]
    [SentinelObject(HelpUrl = "Sensors_TcpSensor.html")]
    [TypeCategory(SensorCategory.Network)]
    public class TCPSensor : SocketSensor, IProvideInitialSetup
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="TCPSensor"/>.
        /// </summary>
        public TCPSensor()
        {
        }

        #endregion

        #region Properties

        private string _command;

        /// <summary>
        /// Gets/sets the command to send to the TCP server and the check result contains the response.
        /// </summary>
        [DataMember]
        public virtual string Command
        {
            get { return _command; }
            set
            {
                _command = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="TCPSensorData"/> object.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual TCPSensorData TCPSensorData
        {
            // The cast relies on SensorData having been built by CreateSensorData; any other type
            // throws InvalidCastException.
            get { return (TCPSensorData)SensorData; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new <see cref="TCPSensorData"/> object.
        /// </summary>
        /// <returns>A new <see cref="TCPSensorData"/> object.</returns>
        public override SensorData CreateSensorData()
        {
            return new TCPSensorData();
        }

        /// <summary>
        /// Creates a default condition for the sensor. 
        /// </summary>
        /// <returns>A new <see cref="Condition"/> object.</returns>
        public override Condition CreateDefaultCondition()
        {
            // The default condition fires the default mail action when the recorded ErrorCode is
            // not 0.
            ConditionRelation defaultRelation = new ConditionRelation
                                                    {
                                                        Criterion = new BinaryCriterion(
                                                            nameof(TCPSensorData.ErrorCode),
                                                            BinaryOperator.Inequality, 0),
                                                        AssociatedActions =
                                                            {Configuration.DefaultConfiguration.DefaultMailAction},
                                                        Description =
                                                            string.Format(CultureInfo.CurrentCulture,
                                                                          Condition.DefaultConditionDescription,
                                                                          Name, GetType().Name)
                                                    };

            return defaultRelation;
        }

        /// <summary>
        /// Gets the information about the sensor.
        /// </summary>
        public override string Information
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, TCPSensorResources.TCPSensor_Information,
                                     RemoteIp ?? Cysaren.ServerSentinel.Properties.Resources.NotAvailable, 
                                     RemotePort.ToString(CultureInfo.CurrentCulture) ?? Cysaren.ServerSentinel.Properties.Resources.NotAvailable);
            }
        }

        /// <summary>
        /// Checks whether the connection is established or not.
        /// </summary>
        /// <remarks>
        /// The result ict stored in the SensorData parameter.
        /// </remarks>
        public override CheckResult Check()
        {
            byte[] byteBuffer = null;

            try
            {
                // The constructor resolves the name and connects at once, so refusals and
                // unreachable hosts show up as a SocketException caught below.
                using (TcpClient tcpClient = new TcpClient(RemoteIp, RemotePort))
                {
                    if (tcpClient.Connected)
                    {
                        // Success clears ErrorCode to 0 so that a failure from an earlier check is
                        // not carried over.
                        TCPSensorData.ReceiveBufferSize = tcpClient.ReceiveBufferSize;
                        TCPSensorData.ReceiveTimeout = tcpClient.ReceiveTimeout;
                        TCPSensorData.ErrorCode = 0;

                        // Endpoints are read only when present; the sensor's own settings are
                        // replaced with the values actually connected, such as a resolved address.
                        if (tcpClient.Client.RemoteEndPoint != null)
                        {
                            TCPSensorData.RemoteIp = ((System.Net.IPEndPoint) tcpClient.Client.RemoteEndPoint).Address.ToString();
                            TCPSensorData.RemotePort = ((System.Net.IPEndPoint)tcpClient.Client.RemoteEndPoint).Port;
                        }

                        if (tcpClient.Client.LocalEndPoint != null)
                        {
                            TCPSensorData.LocalIP = ((System.Net.IPEndPoint) tcpClient.Client.LocalEndPoint).Address.ToString();
                            TCPSensorData.LocalPort = ((System.Net.IPEndPoint)tcpClient.Client.LocalEndPoint).Port;
                        }

                        // With no command the check succeeds once the connection is made, and
                        // Response keeps whatever value it had before.
                        if (string.IsNullOrEmpty(Command))
                        {
                            return new CheckResult(SensorStatus.OK);
                        }
                        
                        using (NetworkStream nStream = tcpClient.GetStream())
                        {
                            // if Command is sent, send data read bytes into a AsciiEncoding object 
                            byteBuffer = Encoding.ASCII.GetBytes(Command);

                            //send the command and read the response of host in bytes
                            nStream.Write(byteBuffer, 0, byteBuffer.Length);
                            // The timeout is set only after the write, so it applies to the read
                            // alone: a silent server makes Read throw after 10 seconds.
                            nStream.ReadTimeout = 10000;

                            string response = string.Empty;

                            // receive response from remote host
                            byteBuffer = new byte[256];

                            // A single Read returns at most 256 bytes and may return fewer;
                            // anything more in the reply is not read. A return of 0 means the peer
                            // closed, leaving Response empty.
                            int bytesRead = nStream.Read(byteBuffer, 0, byteBuffer.Length);
                            response += Encoding.ASCII.GetString(byteBuffer, 0, bytesRead);

                            TCPSensorData.Response = response;
                        }
                    }
                    else
                    {
                        return new CheckResult(TCPSensorResources.TCPSensor_Check_OnException,
                                               SensorStatus.ERROR);
                    }

                    return new CheckResult(SensorStatus.OK);
                }
            }
            catch (SocketException ex)
            {
                // The raw code is stored for conditions to use, and the status is always ERROR;
                // only a refused connection gets its own message.
                TCPSensorData.ErrorCode = ex.ErrorCode;

                switch (ex.SocketErrorCode)
                {
                    case SocketError.ConnectionRefused:
                        return new CheckResult(TCPSensorResources.TCPSensor_Check_ConnectionRefused, ex,
                                               SensorStatus.ERROR);

                    default:
                        return new CheckResult(TCPSensorResources.TCPSensor_Check_OnException, ex,
                                               SensorStatus.ERROR);
                }
            }
            catch (IOException ex)
            {
                // A failed write or read sets an error code too, so the default condition sees it.
                TCPSensorData.ErrorCode = (ex.InnerException as SocketException)?.ErrorCode ?? ex.HResult;
                return new CheckResult(TCPSensorResources.TCPSensor_Check_OnException, ex,
                                       SensorStatus.ERROR);
            }
        }

        #endregion
    }
}
