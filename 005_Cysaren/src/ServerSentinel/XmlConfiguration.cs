using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using static Cysaren.DataModel.Service.WatchConfig;
using Cysaren.ServerSentinel.Configuration;

namespace Cysaren.ServerSentinel {
    //------------------------------------------------------------------------------
    /// <summary>
    ///   Server Sentinel configuration file.
    /// </summary>
    //==============================================================================
    [XmlRoot("Configuration")]
    public class XmlConfiguration {
        /// <summary>
        /// The lists are created once and exposed only through getters, so the serializer fills
        /// them in place during deserialization and they are never null.
        /// </summary>
        private Version                 mVersion;
        private readonly List<object>   mActions        = new List<object>();
        private readonly List<object>   mCredentials    = new List<object>();
        private readonly List<object>   mDevices        = new List<object>();
        private readonly List<object>   mGroups         = new List<object>();
        private readonly List<object>   mSensors        = new List<object>();


        /// <summary>
        /// Excluded here because Version cannot be serialized as an attribute directly;
        /// VersionString carries it.
        /// </summary>
        [XmlIgnore]
        public Version Version {
            get { return mVersion; }
            set { mVersion = value; }
        }

        //------------------------------------------------------------------------------
        [XmlAttribute(AttributeName="Version")]
        public string VersionString {
            get {
                var version = Version;
                return (version == null ? null : version.ToString(3));
            }
            set {
                // A missing or empty attribute leaves Version null; a malformed string makes the
                // Version constructor throw during deserialization.
                Version = (String.IsNullOrEmpty(value) ? null : new Version(value));
            }
        }


        [XmlArrayItem("Action")]
        public List<object> Actions {
            get { return mActions; }
        }

        [XmlArrayItem("Credential")]
        public List<object> Credentials {
            get { return mCredentials; }
        }

        [XmlArrayItem("Device")]
        public List<object> Devices {
            get { return mDevices; }
        }

        [XmlArrayItem("Group")]
        public List<object> Groups {
            get { return mGroups; }
        }

        [XmlArrayItem("Sensor")]
        public List<object> Sensors {
            get { return mSensors; }
        }


        //------------------------------------------------------------------------------
        /// <summary>
        ///   Deserializes the specified file as an XmlConfiguration instance.
        /// </summary>
        //==============================================================================
        public static XmlConfiguration Deserialize(string pFilePath) {
            // FileShare.Read lets other readers open the file while it is being loaded but blocks
            // writers.
            using (FileStream vStream = new FileStream(pFilePath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                return Deserialize(vStream);
            }
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///   Deserializes the specified stream as an XmlConfiguration instance.
        /// </summary>
        /// <param name="pStream">
        ///   The stream representing the serialized representation of a XmlConfiguration instance.
        /// </param>
        /// <param name="pCloseUnderlyingStream" default="true">
        ///   A boolean flag indicating whether or not to close the underlying stream instance upon deserialization completion.
        /// </param>
        //==============================================================================
        public static XmlConfiguration Deserialize(Stream pStream, bool pCloseUnderlyingStream = true) {
            // The extra types let the serializer read the concrete item classes held in the
            // untyped object lists; Serialize must pass the same set or those items cannot
            // round-trip.
            XmlSerializer vSerializer = new XmlSerializer(typeof(XmlConfiguration), InstanceFactory.DetermineSerializationDatatypes());
            XmlReaderSettings vSettings = new XmlReaderSettings {
                CloseInput = pCloseUnderlyingStream
            };

            // With pCloseUnderlyingStream false the caller keeps ownership of the stream and must
            // dispose it.
            using (XmlReader vReader = XmlReader.Create(pStream, vSettings)) {
                return (XmlConfiguration)vSerializer.Deserialize(vReader);
            }
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///   Serializes this instance to the specified file.
        /// </summary>
        //==============================================================================
        public void Serialize(string pFilePath) {
            // Copy the current file to "<path>.old" first, overwriting any earlier backup, because
            // FileMode.Create below truncates the original before anything is written; a missing
            // file means there is simply no backup.
            if (File.Exists(pFilePath)) {
                File.Copy(pFilePath, pFilePath + ".old", true);
            }
            // FileShare.Read allows readers during the write, which may then see a partly written
            // file.
            using (FileStream vStream = new FileStream(pFilePath, FileMode.Create, FileAccess.Write, FileShare.Read)) {
                Serialize(vStream);
            }
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///   Serializes this instance to the specified stream.
        /// </summary>
        /// <param name="pStream">
        ///   The stream representing the serialized representation of a XmlConfiguration instance.
        /// </param>
        /// <param name="pCloseUnderlyingStream" default="true">
        ///   A boolean flag indicating whether or not to close the underlying stream instance upon serialization completion.
        /// </param>
        //==============================================================================
        public void Serialize(Stream pStream, bool pCloseUnderlyingStream = true) {
            // The written Version is always the running application's version, not whatever was
            // loaded, so saving stamps the file with the current release.
            Version = ApplicationSettings.ApplicationVersion;

            Type[] vTypes = InstanceFactory.DetermineSerializationDatatypes();
            XmlSerializer vSerializer = new XmlSerializer(typeof(XmlConfiguration), vTypes);
            XmlWriterSettings vSettings = new XmlWriterSettings {
                Encoding = Encoding.UTF8,
                CloseOutput = pCloseUnderlyingStream,
                Indent = true
            };

            // Disposing the writer flushes it; CloseOutput decides whether the stream is closed
            // too.
            using (XmlWriter vWriter = XmlWriter.Create(pStream, vSettings)) {
                vSerializer.Serialize(vWriter, this);
            }
        }
    }
}
