using System;
using System.Runtime.Serialization;
using Jam.Diagnostics.Logging;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.ServerSentinel.VDS
{
    /// <summary>
    /// VDS haqida xatoliklar haqida maxsus xabarnoma
    /// </summary>
    [Serializable]
    public class VDSException : Exception
    {
        /// <summary>
        /// VDS haqida xatoliklar haqida maxsus xabarnoma
        /// </summary>
        public VDSException()
        {
        }
        /// <summary>
        /// VDS haqida xatoliklar haqida maxsus xabarnoma
        /// </summary>
        /// <param name="pMessage">Xabarnoma matni</param>
        public VDSException(string pMessage)
            : base(pMessage)
        {
            // Logs when the object is constructed, not when it is thrown. The parameterless and
            // deserialization constructors never log.
            Logger.Error(pMessage);
        }
        /// <summary>
        /// VDS haqida xatoliklar haqida maxsus xabarnoma
        /// </summary>
        /// <param name="pMessage">Xabarnoma matni</param>
        /// <param name="pInnerException">InnerException</param>
        public VDSException(string pMessage, Exception pInnerException)
            : base(pMessage, pInnerException)
        {
            // Only the message is logged; pInnerException is not written here.
            Logger.Error(pMessage);
        }
        /// <summary>
        /// VDS haqida xatoliklar haqida maxsus xabarnoma
        /// </summary>
        protected VDSException(SerializationInfo pInfo, StreamingContext pContext)
            : base(pInfo, pContext)
        {
        }
        /// <summary>
        /// Keyed to VDSSensor rather than this type, so these entries land in the sensor's log
        /// category.
        /// </summary>
        static readonly ILog Logger = LogManager.GetLogger(typeof(VDSSensor));
    }
}
