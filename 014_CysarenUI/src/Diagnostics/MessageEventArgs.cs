/*
 * Event arguments carrying one message string, fixed when the object is constructed.
 */
using System;

namespace Cysaren.UI.Diagnostics
{
    public class MessageEventArgs : EventArgs
    {
        #region Properties

        private string mMessage;

        public string Message
        {
            get { return mMessage; }
            // The private setter leaves Message read-only to event handlers.
            private set { mMessage = value; }
        }

        #endregion

        public MessageEventArgs(string pMessage)
        {
            Message = pMessage;
        }
    }
}
