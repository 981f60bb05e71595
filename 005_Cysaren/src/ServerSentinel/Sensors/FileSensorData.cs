/*
 * Stores a file check's result: the file extension, a checksum and the raw content bytes, with
 * Content as a UTF-8 text view of those bytes. Content may be read after the object has left the
 * NHibernate session it came from. If reading the bytes then raises LazyInitializationException,
 * it reloads the row through FetchAll and keeps the bytes on this instance. FetchAll() opens its
 * own session from WatchConfig.Instance.SessionFactory and delegates to FetchAll(ISession). That
 * overload loads the row with the same Id inside a ReadCommitted transaction.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;
using Cysaren.DataModel.Service;
using System.Xml.Serialization;

using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Sensors
{
    [DataContract]
    public class FileSensorData : SizeSensorData, IUseLaziness
    {
        private const string cExtension = "Extension";
        private const string cContent = "Content";
        private const string cMD5Checksum = "MD5Checksum";

        // ReSharper disable InconsistentNaming
        private string _Extension;
        private string _Checksum;
        private byte[] _ContentBytes;
        private Double? _ContentNumeric;
        // ReSharper restore InconsistentNaming

        #region IUseLaziness Members

        public virtual SensorData FetchAll(NHibernate.ISession pSession)
        {
            SensorData lResult;
            using (NHibernate.ITransaction lSessionTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
            {
                var lQuery = pSession.Query<FileSensorData>();

                // First() throws if no stored row has this Id.
                FileSensorData lFileSensorData = lQuery.Where(pF => pF.Id == this.Id).First();

                // The bytes are read while the transaction is still open, so they are loaded
                // before the caller's session can be closed.
                byte[] lContentData = lFileSensorData.ContentBytes;
                lResult = lFileSensorData;

                lSessionTransaction.Commit();
            }

            return lResult;
        }

        public virtual SensorData FetchAll()
        {
            // The session is disposed as soon as this returns, so the returned object is detached
            // from it.
            using (NHibernate.ISession lSession = WatchConfig.Instance.SessionFactory.OpenSession())
            {
                return FetchAll(lSession);
            }
        }

        #endregion

        [DataMember]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(FileSensorData), cExtension, "TemplateEngine_Group_SensorData")]
        [ReadOnly(true)]
        public virtual string Extension
        {
            get { return _Extension; }
            set { _Extension = value.Truncate(1024); }
        }

        /// <summary>
        /// A checksum is useful to validate file integrity: It's a 'hash' value against which files can be checked.
        /// It can be used when the content of files must remain unchanged.
        /// For example a firmware update.
        /// </summary>
        [DataMember]
        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(FileSensorData), cMD5Checksum, "TemplateEngine_Group_SensorData")]
        [ReadOnly(true)]
        public virtual string Checksum
        {
            get { return _Checksum; }
            set { _Checksum = value; }
        }

        [TemplateEngineToolStripIcon("book16")]
        [TemplateEngineSource(typeof(FileSensorData), cContent, "TemplateEngine_Group_SensorData")]
        [ReadOnly(true)]
        [Visibility(Visibility.None)]
        public virtual string Content
        {
            get
            {
                try
                {
                    // The bytes are decoded as UTF-8; null bytes give null, not an empty string.
                    return (ContentBytes != null) ? Encoding.UTF8.GetString(ContentBytes) : null;
                }
                catch (NHibernate.LazyInitializationException)
                {
                    // Fallback for a lazily mapped field read outside its session: the row is
                    // reloaded through a fresh session and the bytes are cached here, so later
                    // reads skip the reload.
                    var lFileSensorData = (FileSensorData)FetchAll();

                    ContentBytes = lFileSensorData.ContentBytes;

                    return (ContentBytes != null ) ? Encoding.UTF8.GetString(ContentBytes) : null;
                }
            }
            set
            {
                // Text is stored as UTF-8 bytes; setting null clears ContentBytes.
                ContentBytes = (value != null) ? Encoding.UTF8.GetBytes(value) : null;
            }
        }

        /// <summary>
        /// This is the persisted form of the content. DualProperty links it to Content as the
        /// string view and to ContentNumeric as the numeric view, with the string side marked not
        /// visible.
        /// </summary>
        [DataMember]
        [Visibility(Visibility.Always)]
        [Browsable(false)]
        [DualProperty(StringProperty = "Content", NumericProperty = "ContentNumeric", StringVisible = false)]
        public virtual byte[] ContentBytes
        {
            get { return _ContentBytes; }
            set { _ContentBytes = value; }
        }

        [DataMember]
        [TypeConverter(typeof(Cysaren.DataModel.Attributes.NullableNumberTypeConverter))]
        [ReadOnly(true)]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual double? ContentNumeric
        {
            get { return _ContentNumeric; }
            set { _ContentNumeric = value; }
        }

        /// <summary>
        /// Allows a FileSensor(Data) to Downcast to the corresponding SensorData object in a generic manner
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        [Visibility(Visibility.None)]
        public virtual SensorData Downcast { get { return this; } }

    }
}
