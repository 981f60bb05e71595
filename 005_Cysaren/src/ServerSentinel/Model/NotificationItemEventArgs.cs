/*
 * Passes one NotificationItem to event handlers along with a writable CancelNotify flag. The
 * raiser can read the flag back after the handlers have run.
 */
using System;
using Cysaren.DataModel.Management;

namespace Cysaren.ServerSentinel.Model
{
    public class NotificationItemEventArgs : EventArgs
    {
        #region "Fields"
            private NotificationItem _notificationItem;
            /// <summary>
            /// Starts false. If one instance is passed to several handlers, whichever handler
            /// writes last decides the final value.
            /// </summary>
            private bool _cancelNotify;
        #endregion

        #region "Properties"
            public NotificationItem NotificationItem
            {
                get { return this._notificationItem; }
            }
            
            public bool CancelNotify
            {
                get { return this._cancelNotify; }
                set { this._cancelNotify = value; }
            }
        #endregion

        #region "Construct"
            public NotificationItemEventArgs(NotificationItem pNotificationItem)
            {
                this._notificationItem = pNotificationItem;
            }
        #endregion
    }
}
