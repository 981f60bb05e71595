/*
 * Holds a received xAP message as Unicode bytes in Data, and Result exposes it as a string.
 * GenerateInterface parses that text through XapSensor.CreateClassSpecifier into a code-generated
 * subclass. It copies this object's base SensorData fields into that subclass and then applies the
 * parsed values.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Text;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.CodeGeneration;
using Cysaren.DataModel.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.ExtensionMethods;
using Jam.TemplateEngine;
using KCS.xAP.Framework.Message;
using NHibernate.Mapping.Attributes;

namespace Cysaren.ServerSentinel.Sensors
{
  [DataContract]
  public class XapSensorData : SensorData, IGenerateSubClassInterface
  {
    private static readonly ILog logger = LogManager.GetLogger( typeof( XapSensorData ) );
    private string mCodeGeneratorSpecification;
    private byte[] mData;
    private string mResultDeprecated;

    [Browsable(false)]
    [DataMember]
    [Visibility(Visibility.None)]
    public virtual string CodeGeneratorSpecification
    {
        get { return mCodeGeneratorSpecification; }
        // Cut to 1024 characters.
        set { mCodeGeneratorSpecification = StringExtensions.Truncate(value, 1024); }
    }

        [Browsable(false)]
        [DataMember]
        [Visibility( Visibility.None )]
        public virtual byte[] Data
      {
          get { return mData; }
          set { mData = value; }
      }

      [Browsable(false)]
      [DataMember]
      [ImportantProperty]
      [ReadOnly(true)]
      [Visibility(Visibility.None) ]
      public virtual string Result
      {
          get
          {
              // Decoded as UTF-16 little-endian, two bytes per character; "ab" is stored as 4
              // bytes, and null round-trips to null.
              byte[] data = Data;
              if( data == null )
                  return null;

              return Encoding.Unicode.GetString( data );
          }

          set { Data = value == null ? null : Encoding.Unicode.GetBytes( value ); }
      }

      [Visibility(Visibility.None) ]
      [Browsable(false)]
      public virtual string ResultDeprecated
      {
          get { return mResultDeprecated; }
          set { mResultDeprecated = value; }
      }

      #region IGenerateSubClassInterface members

      public virtual SensorData GenerateInterface()
      {
          return GenerateInterface( Result );
      }

      public virtual SensorData GenerateInterface( String pResult )
      {
          // Null or empty text returns this object unchanged rather than null, so callers only see
          // null for text that is not xAP.
          if( String.IsNullOrEmpty( pResult ) )
              return this;

          var rawMessage = new xAPRawMessage( pResult );
          var messageReader = new xAPMessageReader( rawMessage );
          xAPMessage xapMessage = messageReader.IsxAPMessage()
                                      ? messageReader.ReadMessage()
                                      : null;

          if (xapMessage == null)
          {
              logger.Warn("No xAPMessage in rawSensorData.Result");
              // The SensorData getter then keeps the stored value and GetLastPersistedSensorData
              // drops the entry.
              return null;
          }

          var classSpecifier = XapSensor.CreateClassSpecifier( xapMessage );
          var sensorData = CodeGenerator.Instance.CreateSensorDataInstance( classSpecifier, DataOrigin ) as XapSensorData;
          // The base fields are copied first so that the parsed values applied next take
          // precedence.
          DataOperation.ShallowCopyObject<SensorData>( this, sensorData );
          classSpecifier.ApplyData( sensorData, classSpecifier.PropertyDefinitionData );

          return sensorData;
      }
      #endregion
    }
}
