using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.ExtensionMethods;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// Abstract class that represents the data stored for a socket sensor
    /// </summary>
	[Serializable]
    [DataContract]
    public abstract class SocketSensorData
        : NetworkSensorData
    {        
        #region Private Fields Data Members
        private string mRemoteIp;
        private int mRemotePort;
        #endregion

        #region Data Members Fields Properties
        /// <summary>
        /// Gets or sets the remote ip to check connection
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        public virtual string RemoteIp
        {
            get { return mRemoteIp; }
            // Stored up to 1024 characters, longer than the 255 allowed on the sensor setting, so
            // any value copied from the sensor fits.
            set { mRemoteIp = value.Truncate(1024); }
        }

        /// <summary>
        /// Gets or sets the remote port to check connection
        /// </summary>
        [DataMember]
        [ReadOnly(true)]
        [Validation(Minimum = "0", Maximum = "65535")]
        public virtual int RemotePort
        {
            get { return mRemotePort; }
            set { mRemotePort = value; }
        }
        #endregion
    }
}
