/*
 * Holds the values one IMAP check records: the observed folder's message count, unseen count and
 * total size, the subscribed folder names, and the quota root with its storage use and limits.
 * ImapSensor.Check writes them after casting SensorData, and each property is a DataMember that
 * the template engine can show. The two limits start at -1, which their Validation minimum allows,
 * and this marks them as not reported until a quota reply sets them. The other counts start at 0.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Converter;
using Jam.TemplateEngine;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
    /// <summary>
    /// With a data contract only the DataMember properties are serialized; the private fields and
    /// name constants are not.
    /// </summary>
    [DataContract]
    public class ImapSensorData : NetworkSensorData
    {
        
        /// <summary>
        /// The number of unseen messages that were found in the IMAP folder.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(MessagesCountUnseen), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        public virtual long MessagesCountUnseen
        {
            get
            {
                return _messagesCountUnseen;
            }

            // Set from the UNSEEN count of the folder status; the default condition of ImapSensor
            // fires when this value exceeds 5.
            set
            {
                _messagesCountUnseen = value;
            }
        }

        /// <summary>
        /// Holds a concatenated list of all folder names in the account.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(SubscribedFolders), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string SubscribedFolders
        {
            get
            {
                return _subscribedFolders;
            }

            set
            {
                // The joined folder list is cut to 511 characters, the length of its column, so long
                // lists lose their last names.
                _subscribedFolders = value.Truncate(511);
            }
        }

        /// <summary>
        /// Set from MaxUsage of the second QUOTA entry, and only when the reply holds exactly two
        /// entries; a reply with one entry leaves it at -1.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(FolderMaxMessages), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "-1")]
        public virtual long FolderMaxMessages
        {
            get
            {
                return _folderMaxMessages;
            }

            set
            {
                _folderMaxMessages = value;
            }
        }

        /// <summary>
        /// Set from MaxUsage of the first QUOTA entry, which the sensor takes as the storage limit;
        /// without quota support it stays -1.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(FolderMaxStorage), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "-1")]
        [TypeConverter(typeof(ByteUnitConverter))]
        public virtual long FolderMaxStorage
        {
            get
            {
                return _folderMaxStorage;
            }

            set
            {
                _folderMaxStorage = value;
            }
        }

        /// <summary>
        /// The number of messages in the observed folder
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(FolderMessages), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        [ImportantProperty]
        public virtual long FolderMessages
        {
            get
            {
                return _folderMessages;
            }

            // Filled from the MESSAGES count of the folder status. The sensor examines the folder
            // and fetches sizes only when this is above zero, so a value of 0 leaves
            // MessagesTotalSize untouched.
            set
            {
                _folderMessages = value;
            }
        }

        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(FolderQuotaRootName), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string FolderQuotaRootName
        {
            get
            {
                return _folderQuotaRootName;
            }

            // Receives the quota root names passed through Shrink with Environment.NewLine; it is
            // null until a quota reply arrives.
            set
            {
                _folderQuotaRootName = value;
            }
        }

        /// <summary>
        /// Holds the current storage usage of the folder's quota root
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(FolderStorage), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        [TypeConverter(typeof(ByteUnitConverter))]
        public virtual long FolderStorage
        {
            get
            {
                return _folderStorage;
            }

            // Set from CurrentUsage of the first QUOTA entry. Unlike the limits it starts at 0, so
            // a server without quota support reports 0 here.
            set
            {
                _folderStorage = value;
            }
        }

        /// <summary>
        /// The total size of all messages, in bytes.
        /// </summary>
        [ReadOnly(true)]
        [DataMember]
        [TemplateEngineSource(typeof(ImapSensorData), nameof(MessagesTotalSize), "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        [Validation(Minimum = "0")]
        [TypeConverter(typeof(ByteUnitConverter))]
        [ImportantProperty]
        public virtual long MessagesTotalSize
        {
            get
            {
                return _messagesTotalSize;
            }

            // The decimal sum of the fetched sizes is cast to long, which drops any fraction; two
            // messages of 1200 and 3400 bytes give 4600.
            set
            {
                _messagesTotalSize = value;
            }
        }

        #region Private fields
        /// <summary>
        /// These constants take the property names through nameof, so renaming a property keeps
        /// them in step.
        /// </summary>
        private const string SensorDataUnseenCount = nameof(MessagesCountUnseen);
        private const string SensorDataTotalSize = nameof(MessagesTotalSize);
        private const string SensorDataSubscribedFolders = nameof(SubscribedFolders);
        /// <summary>
        /// -1 marks a limit the server did not report.
        /// </summary>
        private long _folderMaxMessages = -1;
        private long _folderMaxStorage = -1;
        private const string SensorDataFolderMaxMessages = nameof(FolderMaxMessages);
        private const string SensorDataFolderMaxStorage = nameof(FolderMaxStorage);
        private const string SensorDataFolderMessages = nameof(FolderMessages);
        private const string SensorDataFolderStorage = nameof(FolderStorage);
        private const string SensorDataFolderQuotaRootName = nameof(FolderQuotaRootName);
        private string _subscribedFolders;
        private long _folderMessages;
        private string _folderQuotaRootName;
        private long _folderStorage;
        private long _messagesCountUnseen;
        private long _messagesTotalSize;

        #endregion
    }
}
