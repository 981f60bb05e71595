using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Jam.TemplateEngine;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Persistent class that represents the data obtained for a tcp sensor
    /// </summary>
	[Serializable]
    [DataContract]
    public class TCPSensorData
        : SocketSensorData
    {
        #region Private Constants
        /// <summary>
        /// The receive buffer size size
        /// </summary>
        private const string cPropertyReceiveBufferSize = "ReceiveBufferSize";
        /// <summary>
        /// The receibe timeout size
        /// </summary>
        private const string cPropertyReceiveTimeout = "ReceiveTimeout";
        /// <summary>
        /// The error code found
        /// </summary>
        private const string cPropertyErrorCode = "ErrorCode";

        /// <summary>
        /// The local ip property
        /// </summary>
        private const string cPropertyLocalIp = "LocalIP";
        /// <summary>
        /// The local port propery
        /// </summary>
        private const string cPropertyLocalPort = "LocalPort";
        /// <summary>
        /// The response
        /// </summary>
        private const string cPropertyResponse = "Response";
        #endregion

        #region Private Fields Data Members
        private string mResponse;
        private int mErrorCode;
        private string mLocalIp;
        private int mLocalPort;
        private int mReceiveBufferSize;
        private int mReceiveTimeout;
        #endregion

        #region Data Members Fields Properties
        /// <summary>
        /// Gets or sets the error code
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyErrorCode, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual int ErrorCode
        {
            get { return mErrorCode; }
            set { mErrorCode = value; }
        }

        /// <summary>
        /// Gets or sets the local ip connection
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyLocalIp, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string LocalIP
        {
            get { return mLocalIp; }
            set { mLocalIp = value; }
        }

        /// <summary>
        /// Gets or sets the local port connection
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyLocalPort, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum="0", Maximum="65535")]
        public virtual int LocalPort
        {
            get { return mLocalPort; }
            set { mLocalPort = value; }
        }
        /// <summary>
        /// Gets or sets the size of the buffer used to receive information
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyReceiveBufferSize, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum="0")]
        public virtual int ReceiveBufferSize
        {
            get { return mReceiveBufferSize; }
            set { mReceiveBufferSize = value; }
        }

        /// <summary>
        /// Gets or sets the time to timeout when recieving information
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyReceiveTimeout, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum="0")]
        public virtual int ReceiveTimeout
        {
            get { return mReceiveTimeout; }
            set { mReceiveTimeout = value; }
        }
        
        /// <summary>
        /// Gets or sets a field represents the response received from the host
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [TemplateEngineSource(typeof(TCPSensorData), cPropertyResponse, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Response
        {
            get { return mResponse; }
            // The response is kept to its first 1024 characters; anything longer received from the
            // host is dropped.
            set { mResponse = value.Truncate(1024); }
        }
        #endregion
    }
}
