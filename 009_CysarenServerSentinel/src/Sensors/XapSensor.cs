/*
 * Receives xAP messages and turns each one that is not a heartbeat into sensor data. All instances
 * share one static listener, and they register with it in LifetimeInitialize or EditorInitialize
 * and leave it in the matching destruct method. The first message received fills
 * ClassSpecification when it is empty. ClassSpecifier parses that text again, and CreateSensorData
 * uses the result to build a code-generated data type. The raw message text is stored in each data
 * item's Result. The SensorData getter and GetLastPersistedSensorData later use it to rebuild
 * plain XapSensorData into generated subclasses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Sensors;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.SensorControls;
using Cysaren.ServerSentinel.Utils;
using Jam.TemplateEngine;
using KCS.xAP.Framework.Message;
using KCS.xAP.Framework.Transport;
using NHibernate;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{    
  [JoinedSubclass(ExtendsType = typeof(Sensor))]
  [Key(Column = "Sensor_Id")]
  [SensorEditor(typeof (EditSensorXap))]
  [SentinelSince(Version = "1.2.0.0")]
  [SentinelObject(HelpUrl = "Sensors_SpeedFanSensor.html", TestButtonEnabled = false)]
  [TypeCategory(SensorCategory.None)]
    [DataContract]
  public class XapSensor : Sensor, IProvideInitialSetup, IReceiveEventDispatchData<xAPMessageEventArgs>, IEventbasedSensor, IUseCodeGeneration
  {
    /// <summary>
    /// Passed as the default value to the TemplateEngineSource attribute on Host.
    /// </summary>
    private const string cHostnameXapHeaderDefaultValue = "Host";
        /// <summary>
        /// Starts empty rather than null, so before any filter is set EventDataFilter yields a list
        /// holding one empty string.
        /// </summary>
        private string mMessageFilter = string.Empty;
        /// <summary>
        /// Cache for EventDataFilter; MessageFilter's setter sets it back to null so the next read
        /// rebuilds it.
        /// </summary>
        private List<string> mDataFeed;
        private string mHost;
        /// <summary>
        /// Raw text of an xAP message that is used as the template for the generated data type.
        /// </summary>
        private string mClassSpecification;
        private ListenMode mListenMode;
        /// <summary>
        /// Static, so every XapSensor instance registers with the same listener object, created on
        /// first read of XapListener.
        /// </summary>
        private static XapListener mXapListener;
        private static readonly ILog logger = LogManager.GetLogger(typeof(XapSensor));
        private bool mIsListening;

        public XapSensor()
        {
        }

        [TemplateEngineSource(typeof(XapSensorData), cHostnameXapHeaderDefaultValue, "Sensor")]
        [ImportantProperty]
      [Property(Length = 255)]
        [DataMember]
      public virtual string Host
      {
          get { return mHost; }
          set
          {
            // Cut to 255 characters to match the Length of its Property mapping.
            mHost = StringExtensions.Truncate( value, 255 );
          }
      }

        [ImportantProperty]
      [Property(Length = 512)]
        [DataMember]
        public virtual string MessageFilter
        {
            get { return mMessageFilter; }
            set
            {
              mMessageFilter = StringExtensions.Truncate( value, 512 );
              // Drops the cached filter list so EventDataFilter picks up the new value.
              mDataFeed = null;
            }
        }

            [Visibility(Visibility.None)]
            [Browsable(false)]
        [DataMember]
        public virtual string ClassSpecification
        {
            get { return mClassSpecification; }
            set { mClassSpecification = StringExtensions.Truncate(value, 512); }
        }

        public virtual IClassSpecifier ClassSpecifier
        {
            // Parses the stored specification on every read; nothing is cached, and it returns
            // null when the text is empty or is not an xAP message.
            get
            {
                string classSpecification = ClassSpecification;
                if (String.IsNullOrEmpty(classSpecification))
                {
                    logger.Debug("no class specification, returning null");
                    return null;
                }

                var rawMessage = new xAPRawMessage(ClassSpecification);
                var messageReader = new xAPMessageReader(rawMessage);
                if (!messageReader.IsxAPMessage())
                {
                    logger.Debug("no xap message in class specification, returning null");
                    return null;
                }

                // The parsed message is turned into a specifier named from its header class and
                // source (see CreateClassSpecifier).
                var xapMessage = messageReader.ReadMessage();
                return CreateClassSpecifier(xapMessage);
            }
        }

            [XmlIgnore]
            public override SensorData SensorData
            {
                get
                {
                    // Holds SensorDataLock so the conversion and the write-back to base.SensorData
                    // happen as one step.
                    lock (SensorDataLock)
                    {
                        var result = base.SensorData as XapSensorData;
                        if (result == null)
                            return base.SensorData;

                        // Without Result text there is no message to generate a typed instance
                        // from, so the stored value is returned as is.
                        if (result.Result == null)
                            return base.SensorData;
                        
                        // An already generated subclass is returned directly, so the conversion
                        // below runs at most once per stored value.
                        if (result.GetType().IsSubclassOf(typeof(XapSensorData)))
                            return result;

                        var generatedSpecifier = result.GenerateInterface() as XapSensorData;
                        // GenerateInterface gives null when Result is not an xAP message; the
                        // stored value is then kept.
                        if (generatedSpecifier == null)
                            return base.SensorData;

                        // Stores the generated instance so later reads take the IsSubclassOf
                        // branch.
                        base.SensorData = generatedSpecifier;

                        return generatedSpecifier;
                    }
                }

                set { base.SensorData = value; }
            }

        protected virtual ListenMode ListenMode
        {
            get { return mListenMode; }
            set { mListenMode = value; }
        }

        public virtual XapListener XapListener
        {
            get
            {
                // Always built with ListenMode.OneWay, whatever the ListenMode property of the
                // instance that first reads it.
                if( mXapListener == null )
                    mXapListener = new XapListener( ListenMode.OneWay );

                return mXapListener;
            }
        }

        #region Sensor members

        public override LifetimeOperation LifetimeOperation
        {
            get { return LifetimeOperation.EventCollector; }
        }

        public override IEnumerable<string> SettingsHints
        {
            get
            {
                var hints = new List<string>();

                hints.Add("The hostname that has been provided is invalid");

                // Adds the fixed hostname hint after whatever hints the base class supplies.
                return base.SettingsHints.Concat( hints );
            }
        }

        protected override bool UseDefaultResponseTimeMechanism
        {
            get { return false; }
        }
        #endregion

        #region IReceiveEventDispatchData<xAPMessageEventArgs> members
        public virtual string EventDataSource
        {
            get { return string.Empty; }
        }

        public virtual IList<string> EventDataFilter
        {
            get 
            {
                // Built on first read as a one-entry list of the current MessageFilter; for
                // example "abc" gives ["abc"].
                return mDataFeed ??
                       ( mDataFeed = new List<string> { MessageFilter } );
            }
        }

        public virtual bool IsListening
        {
            get { return mIsListening; }
            set { mIsListening = value; }
        }

        /// <summary>
        /// Static so that XapSensorData.GenerateInterface can use it as well as this sensor.
        /// </summary>
        public static ClassSpecifierXap CreateClassSpecifier(xAPMessage pMessage)
        {
            xAPHeaderBase messageHeader = pMessage.Header;
            if (messageHeader == null)
            {
                logger.Error("No xap message header provided, could not create data");
                return null;
            }

            // The name is the header class, a dot, then the source; class "a.b" with source "c.d"
            // gives "a.b.c.d".
            string messageClassName = messageHeader.Class.FullName + "." + messageHeader.Source.Value;
            if (String.IsNullOrEmpty(messageClassName))
            {
                logger.Error("No class name in message header, could not create spec");
                return null;
            }

            var classSpecifier = new ClassSpecifierXap(messageClassName, pMessage);
            return classSpecifier;
        }

        #endregion

        #region Sensor members

        /// <summary>
        /// Returns a generated type when ClassSpecification parses, and a plain XapSensorData
        /// otherwise.
        /// </summary>
        public override SensorData CreateSensorData()
        {
            var classSpecifier = ClassSpecifier;
            return classSpecifier != null
                       ? CodeGenerator.Instance.CreateSensorDataInstance(classSpecifier, this)
                       : new XapSensorData();
        }

        protected override List<SensorData> GetLastPersistedSensorData( ISession pSession, int pValue, Type pSensorDataType )
        {
            // Loads rows as XapSensorData whatever pSensorDataType is passed, because generated
            // subclasses are rebuilt from Result below.
            List<SensorData> data = base.GetLastPersistedSensorData(pSession, pValue, typeof(XapSensorData));
            if( data.Count > 0 )
            {
                var transformedData = new List<SensorData>();

                // Entries whose Result does not parse are dropped, so the returned list can be
                // shorter than the loaded one; an empty load is returned unchanged.
                foreach (SensorData sensorData in data)
                {
                    var nativeSpecifier = sensorData as XapSensorData;
                    if (nativeSpecifier != null)
                    {
                        var generatedSpecifier = nativeSpecifier.GenerateInterface() as XapSensorData;
                        if (generatedSpecifier != null)
                            transformedData.Add(generatedSpecifier);
                    }
                }

                data = transformedData;
            }

            return data;
        }

        public override void ResetSensorData()
        {

        }

        #endregion

        #region Event handling

        /// <summary>
        /// Called by the listener for each message: SuppressExecution and heartbeats end it early,
        /// and otherwise the data is built and passed to SubExecute.
        /// </summary>
        public virtual void AsynchronousEvent( xAPMessageEventArgs pArgs )
        {
            if( SuppressExecution )
                return;

            var message = pArgs.Message;
            if( message.IsHeartbeat() )
                return;

            // Only the first message after an empty specification sets it; later messages do not
            // overwrite it.
            if( string.IsNullOrEmpty( ClassSpecification ) )
                ClassSpecification = message.Raw.Text;

            XapSensorData data;
            // Each message gets its own specifier, so the data type follows that message's header
            // rather than the stored ClassSpecification.
            var specifier = CreateClassSpecifier( message );
            if( specifier != null )
            {
                data = CodeGenerator.Instance.CreateSensorDataInstance( specifier, this ) as XapSensorData;
                specifier.ApplyData( data, specifier.PropertyDefinitionData );
            }
            else
                data = CreateSensorData() as XapSensorData;

            // The raw text is what the SensorData getter and GetLastPersistedSensorData regenerate
            // typed data from.
            data.Result = message.Raw.Text;

            // Stamped in local time.
            data.CheckTime = DateTime.Now;

            SubExecute(data, true, false, true);
        }

        public override bool LifetimeInitialize()
        {
            // If base initialization fails the sensor is never registered, so it receives no
            // events.
            if( base.LifetimeInitialize() == false )
                return false;

            // Set before Register so the mode is in place when the listener takes this sensor.
            ListenMode = ListenMode.OneWay;

            XapListener.Register( this );

            return true;
        }

        public override void LifetimeDestruct()
        {
            // Deregisters before base teardown so no event arrives during destruction.
            XapListener.Deregister( this );
            base.LifetimeDestruct();
        }


        #endregion

        #region IUseCodeGeneration Members

        public override void EditorInitialize()
        {
            base.EditorInitialize();
            // In the editor the mode is Editor, and the instance registers with the same shared
            // listener as running sensors.
            ListenMode = ListenMode.Editor;
            XapListener.Register( this );
        }

        public override void EditorDestruct()
        {
            XapListener.Deregister( this );
            base.EditorDestruct();
        }

        #endregion

        #region IProvideInitialSetup members

        public virtual void SetupInitialValues()
        {
            // The C# literal yields the text \\localhost.
            Host = "\\\\localhost";
        }
        #endregion

      #region Copy Members

      public override void CopyTo( Sensor pDestinationSensor )
      {
          // Locks this sensor first and then the destination for the whole base copy.
          lock( this )
              lock( pDestinationSensor )
                  base.CopyTo( pDestinationSensor );
      }
      #endregion

      #region Check members
        public override CheckResult Check()
        {
            // Always reports OK; values come only from AsynchronousEvent.
            return new CheckResult(SensorStatus.OK);
        }

      #endregion
  }
}
