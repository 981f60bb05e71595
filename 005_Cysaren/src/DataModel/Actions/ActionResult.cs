using System;
using System.Runtime.Serialization;

namespace Cysaren.DataModel.Actions
{
    /// <summary>
    /// Result of <c>Action.Execute</c>: its type, and for a failure the message and exception that
    /// go into the action log.
    /// </summary>
    [Serializable, DataContract]
    public class ActionResult
    {
        #region Properties

        [DataMember]
        public ActionResultTypes Type { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public Exception Exception { get; set; }

        #endregion

        #region Constructors

        public ActionResult()
        {
        }

        public ActionResult(ActionResultTypes pType, string pMessage = null, Exception pException = null)
        {
            Type = pType;
            Message = pMessage;
            Exception = pException;
        }

        #endregion

        #region Factory methods

        public static ActionResult Successful()
        {
            return new ActionResult(ActionResultTypes.OK);
        }

        public static ActionResult Failed(string pMessage)
        {
            return new ActionResult(ActionResultTypes.Error, pMessage);
        }

        public static ActionResult Failed(Exception pException)
        {
            return new ActionResult(ActionResultTypes.Error, pException?.Message, pException);
        }

        public static ActionResult Failed(string pMessage, Exception pException)
        {
            return new ActionResult(ActionResultTypes.Error, pMessage, pException);
        }

        /// <summary>
        /// The action was not run because it is inactive or within its excluded times.
        /// </summary>
        public static ActionResult Inactive()
        {
            return new ActionResult(ActionResultTypes.Cancelled);
        }

        /// <summary>
        /// The action decided not to run; such results are not logged.
        /// </summary>
        public static ActionResult Aborted(string pMessage = null)
        {
            return new ActionResult(ActionResultTypes.Aborted, pMessage);
        }

        #endregion

        public override string ToString()
        {
            return string.IsNullOrEmpty(Message) ? Type.ToString() : Type + ": " + Message;
        }
    }
}
