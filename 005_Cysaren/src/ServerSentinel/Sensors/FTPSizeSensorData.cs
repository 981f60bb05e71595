/*
 * Holds one FTP size sensor reading (last modification time, total size, extension, directory and
 * file counts, and a text content kept as UTF-8 bytes) for NHibernate persistence and
 * data-contract serialization, and exposes those values to the template engine. Content is a
 * string view over ContentBytes. When reading ContentBytes throws a lazy-initialization error
 * because the owning session is gone, Content calls FetchAll, which reloads the same row by Id in
 * a new session. FetchAll reads the bytes while that session is still open, and Content copies
 * them back onto this instance.
 */
using Jam;
using Cysaren.DataModel.Attributes;
using System.Linq;
using System.ComponentModel;

using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using NHibernate.Linq;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// FTPSizeSensorData
    /// </summary>
   [DataContract]
    public class FTPSizeSensorData : SensorData, Cysaren.DataModel.Interfaces.IUseLaziness
    {
        #region Members

        /// <summary>
        /// Property names handed to the TemplateEngineSource attributes below, so they must match
        /// the property names they label.
        /// </summary>
        private const string cLastModification = "LastModification";
        private const string cFileCount = "FileCount";
        private const string cDirectoryCount = "DirectoryCount";
        private const string cExtension = "Extension";
        private const string cSize = "Size";
        private const string cContent = "Content";

        private System.Nullable<System.DateTime> flastModification;
        private long fsize;
        private string fextension;
        private int fdirectoryCount;
        private int ffileCount;

        #endregion Members

        #region Properties


        /// <summary>
        /// LastModification
        /// </summary>
       [DataMember]
       [ReadOnly(true)]
       [TemplateEngineToolStripIcon("book16")]  
       [TemplateEngineSource(typeof(FTPSizeSensorData), cLastModification, "TemplateEngine_Group_SensorData")]
        public virtual System.Nullable<System.DateTime> LastModification
        {
            get { return flastModification; }
            set { flastModification = value; }
        }

        /// <summary>
        /// Size
        /// </summary>
        [DataMember]
        [TemplateEngineToolStripIcon("book16")]  
        [TemplateEngineSource(typeof(FTPSizeSensorData), cSize, "TemplateEngine_Group_SensorData")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [ReadOnly(true)]
        [ImportantProperty]
        [Validation(Minimum = "0")]
        public virtual long Size
        {
            get { return fsize; }
            set { fsize = value; }
        }


        /// <summary>
        /// Content
        /// </summary>
      [ImportantProperty]
      [ReadOnly(true)]
      [TemplateEngineToolStripIcon("book16")]
      [TemplateEngineSource(typeof(FTPSizeSensorData), cContent, "TemplateEngine_Group_SensorData")]
      [VisibilityAttribute(Visibility.ConditionOnly)]
      public virtual string Content 
      { 
         get
         {
            try
            {
               // Reading ContentBytes can throw LazyInitializationException when the bytes were
               // never loaded and the session that loaded this object is closed; null bytes give a
               // null string, not an empty one.
               if (ContentBytes == null)
               {
                  return null;
               }
            }
            catch (NHibernate.LazyInitializationException)
            {
               // Reloads the row in a fresh session and stores its bytes on this instance, so
               // later reads find them already loaded and skip this path.
               FTPSizeSensorData lSensorData = (FTPSizeSensorData)FetchAll();
               ContentBytes = lSensorData.ContentBytes;
               if (ContentBytes == null)
               {
                  return null;
               }
               // Decodes as UTF-8, the same encoding used by the normal path below and by the
               // setter.
               return new System.Text.UTF8Encoding().GetString(ContentBytes);
            }
            return System.Text.Encoding.UTF8.GetString(ContentBytes);
         }
         set
         {
           // A null string is kept as null bytes, so null round-trips; otherwise, for example,
           // "ab" becomes two bytes and "é" becomes two bytes for one character.
           if (value != null)
           {
             ContentBytes = System.Text.Encoding.UTF8.GetBytes(value);
           }
           else
           {
             ContentBytes = null;
           }
         }
      }


      #region ContentBytes

      /// <summary>
      /// fcontentBytes
      /// </summary>
      private byte[] fcontentBytes;

      /// <summary>
      /// ContentBytes
      /// </summary>
      [System.Runtime.Serialization.DataMember]
      [System.ComponentModel.Browsable(false)]
      [VisibilityAttribute(Visibility.None)]
      [DualProperty(StringVisible = false, StringProperty = "Content", NumericProperty = "ContentNumeric")]
      public virtual byte[] ContentBytes
      {
         get { return fcontentBytes; }
         set { fcontentBytes = value; }
      }
      #endregion ContentBytes

      #region ContentNumeric

      /// <summary>
      /// fcontentNumeric
      /// </summary>
      private System.Nullable<double> fcontentNumeric;

      /// <summary>
      /// ContentNumeric
      /// </summary>
      [ReadOnly(true)]
      [Browsable(false)]
      [TypeConverter(typeof(Cysaren.DataModel.Attributes.NullableNumberTypeConverter))]
      [VisibilityAttribute(Visibility.None)]
      public virtual System.Nullable<double> ContentNumeric
      {
         get { return fcontentNumeric; }
         set { fcontentNumeric = value; }
      }

      #endregion ContentNumeric



        /// <summary>
        /// Extension
        /// </summary>
       [DataMember]
       [ReadOnly(true)]
       [TemplateEngineToolStripIcon("book16")]  
       [TemplateEngineSource(typeof(FTPSizeSensorData), cExtension, "TemplateEngine_Group_SensorData")]
        public virtual System.String Extension
        {
            get { return fextension; }
            // The incoming value goes through Truncate with a limit of 1024 before it is stored,
            // so the getter may return a shorter string than was assigned.
            set { fextension = Cysaren.ExtensionMethods.StringExtensions.Truncate(value, 1024); }
        }




        /// <summary>
        /// DirectoryCount
        /// </summary>
       [DataMember]
       [ReadOnly(true)]
       [TemplateEngineToolStripIcon("book16")]  
       [TemplateEngineSource(cDirectoryCount, "TemplateEngine_Group_SensorData")]
       [ImportantProperty]
       [Validation(Minimum = "0")]
        public virtual int DirectoryCount
        {
            get { return fdirectoryCount; }
            set { fdirectoryCount = value; }
        }



        /// <summary>
        /// FileCount
        /// </summary>
       [DataMember]
       [ReadOnly(true)]
       [TemplateEngineToolStripIcon("book16")]  
       [TemplateEngineSource(cFileCount, "TemplateEngine_Group_SensorData")]
       [ImportantProperty]
       [Validation(Minimum = "0")]
        public virtual int FileCount
        {
            get { return ffileCount; }
            set { ffileCount = value; }
        }

        #endregion Properties


       /// <summary>
      /// FetchAll
      /// </summary>
      public virtual SensorData FetchAll()
      {
        // The session is opened here and disposed when the call returns, so the object returned by
        // FetchAll is detached from any session afterwards.
        using (NHibernate.ISession session = Cysaren.DataModel.Service.WatchConfig.Instance.SessionFactory.OpenSession())
        {
          return FetchAll(session);    
        }       
      }

      /// <summary>
      /// FetchAll
      /// </summary>
      public virtual SensorData FetchAll(NHibernate.ISession pSession)
      {
        // The query runs inside a ReadCommitted transaction; nothing is written, and the
        // transaction ends when it is disposed at the end of the block.
        using (NHibernate.ITransaction lTransaction = pSession.BeginTransaction(System.Data.IsolationLevel.ReadCommitted))
        {
          // Looks up the stored row with this instance's Id; First throws if no such row exists,
          // and that exception reaches the Content getter.
          FTPSizeSensorData lSensorData = pSession.Query<FTPSizeSensorData>().Where(item => item.Id == this.Id).First();
           
          // Touching ContentBytes while the session is still open forces the lazy bytes to load,
          // so the caller can read them after the session is closed.
          byte[] lbytes = lSensorData.ContentBytes;

          
          return lSensorData;
        }
      }

      #region Downcast and Polymorphism

      /// <summary>
      /// Downcast
      /// </summary>
      [XmlIgnore]
      [System.ComponentModel.Browsable(false)]
      [Visibility(Visibility.None)]
      public virtual SensorData Downcast
      {
         get
         {
            // Returns the same instance typed as SensorData; the attributes keep it out of XML
            // serialization and property grids.
            return this; 
         }
      }


      #endregion


    }
}
