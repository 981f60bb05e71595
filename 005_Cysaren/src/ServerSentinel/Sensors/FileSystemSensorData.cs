/*
 * Holds one file-system sensor reading, a change kind and a path, as a SensorData subtype with
 * plain get/set properties; DataMember lets DataContractSerializer include both values, and each
 * is tagged for the template engine.
 */
using Cysaren.DataModel;
using Cysaren.DataModel.Attributes;
using Jam.TemplateEngine;
using Jam.Utils;
using System.IO;
using System.Runtime.Serialization;

namespace Cysaren.ServerSentinel.Sensors
{
    [SentinelObject()]
    [DataContract]
    public class FileSystemSensorData : SensorData
    {
        /// <summary>
        /// These are const so they can be attribute arguments; each is passed to
        /// TemplateEngineSource as its property's name.
        /// </summary>
        const string _EventPropertyNameSP = "FileSystemSensor_Event";
        const string _PathPropertyNameSP = "FileSystemSensor_Path";
        //--------- Event
        WatcherChangeTypes _EventPropertyValue;
        /// <summary>
        /// WatcherChangeTypes is a flags enum, so one value can combine kinds such as Changed and
        /// Renamed.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [TemplateEngineSource(typeof(FileSystemSensorData), _EventPropertyNameSP, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual WatcherChangeTypes Event
        {
            get { return _EventPropertyValue; }
            set { _EventPropertyValue = value; }
        }
        //--------- Path
        string _PathPropertyValue;
        /// <summary>
        /// The path is stored as given, with no null check or normalization.
        /// </summary>
        [DataMember]
        [ImportantProperty]
        [TemplateEngineSource(typeof(FileSystemSensorData), _PathPropertyNameSP, "TemplateEngine_Group_SensorData")]
        [TemplateEngineToolStripIcon("book16")]
        public virtual string Path
        {
            get { return _PathPropertyValue; }
            set { _PathPropertyValue = value; }
        }
    }
}
