using System;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel.Sensors
{
    /// <summary>
    ///     Represent the return value of a <see cref="Sensor"/>
    /// </summary>
    public class CheckResult
    {
        #region Fields (3) 

        /// <summary>
        /// the exception happend during he check
        /// </summary>
        private Exception FException;

        /// <summary>
        /// the message of the result
        /// </summary>
        private string FMessage;

        /// <summary>
        /// the status of the sensor
        /// </summary>
        private SensorStatus FStatus;

        #endregion Fields 
        #region Constructors (3) 

        /// <summary>
        ///     creates a new check result
        /// </summary>
        /// <param name="pStatus">the status</param>
        public CheckResult(SensorStatus pStatus)
            : this(string.Empty, null, pStatus)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CheckResult"/> class.
        /// </summary>
        /// <param name="pMessage">
        ///     The p message.
        /// </param>
        /// <param name="pStatus">
        ///     The p status.
        /// </param>
        public CheckResult(string pMessage, SensorStatus pStatus)
            : this(pMessage, null, pStatus)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="CheckResult"/> class.
        /// </summary>
        /// <param name="pMessage">
        ///     The p message.
        /// </param>
        /// <param name="pException">
        ///     The p exception.
        /// </param>
        /// <param name="pStatus">
        ///     The p status.
        /// </param>
        public CheckResult(string pMessage, Exception pException, SensorStatus pStatus)
        {
            // Goes through the properties, so the message and exception are stored as given,
            // including null.
            Message = pMessage;
            Exception = pException;
            Status = pStatus;
        }
        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        ///     Gets Exception.
        /// </summary>
        public Exception Exception
        {
            // Null when the check raised no error, as with the two shorter constructors.
            get
            {
                return FException;
            }
            set
            {
                FException = value;
            }
        }

        /// <summary>
        ///     Gets Message.
        /// </summary>
        public string Message
        {
            // The status-only constructor stores an empty string here rather than null.
            get
            {
                return FMessage;
            }
            set
            {
                FMessage = value;
            }
        }

        /// <summary>
        ///     Gets Status.
        /// </summary>
        public SensorStatus Status
        {
            get
            {
                return FStatus;
            }
            set
            {
                FStatus = value;
            }
        }

        #endregion Properties 
    }
}
