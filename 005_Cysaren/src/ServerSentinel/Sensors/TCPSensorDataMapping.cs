namespace Cysaren.ServerSentinel.Sensors
{
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Defines the mapping information for the TCP sensor data: its own table that repeats the base
    /// columns, with the remote end point of the socket sensor data and the connection's values.
    /// </summary>
    public class TCPSensorDataMapping : UnionSubclassMapping<TCPSensorData>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TCPSensorDataMapping"/> class.
        /// </summary>
        public TCPSensorDataMapping()
        {
            // Kept to 1024 characters by SocketSensorData.
            this.Property(i => i.RemoteIp, p => p.Length(1024));
            this.Property(i => i.RemotePort);
            this.Property(i => i.ErrorCode);
            this.Property(i => i.LocalIP);
            this.Property(i => i.LocalPort);
            this.Property(i => i.ReceiveBufferSize);
            this.Property(i => i.ReceiveTimeout);
            // The response is kept to 1024 characters by TCPSensorData.
            this.Property(i => i.Response, p => p.Length(1024));
        }

        #endregion
    }
}
