/*
 * Stores a notification that carries a raw xAP message as its own NHibernate joined subclass of
 * NotificationItem, keyed by Notification_Id. The message text is kept only as bytes in a
 * BinaryBlob column.
 */
using System.Runtime.Serialization;
using System.Text;
using Cysaren.DataModel.Management;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    [JoinedSubclass(0, ExtendsType=typeof(NotificationItem))]
    // now we've received the new Id value from the base class mapping!
    [Key(1, Column="Notification_Id")]
    public class NotificationItemXap : NotificationItem
    /////////////////////////////////////////////////////////////////////////
    {
        #region Member variables

        private byte[] mBinary;

        #endregion

        [DataMember]
        public virtual string RawMessage {
            // Decodes the stored bytes as UTF-16 (Encoding.Unicode); null bytes give null text.
            get
            {
                var data = Data;

                if (data == null)
                    return null;

                return Encoding.Unicode.GetString(data);
            }
            set
            {
                // Encodes as UTF-16, so each character takes at least two bytes; null clears the
                // blob.
                Data = value == null ? null : Encoding.Unicode.GetBytes(value);
            }
        }

        /// <summary>
        /// This is the mapped column; RawMessage is only a text view of these same bytes.
        /// </summary>
        [Property(Type="BinaryBlob")]
        [DataMember]
        public virtual byte[] Data
        {
            get
            {
                return mBinary;
            }
            set
            {
                mBinary = value;
            }
        }


        protected NotificationItemXap()
        {
            // ctor required by NHibernate proxies
        }

    }
}
