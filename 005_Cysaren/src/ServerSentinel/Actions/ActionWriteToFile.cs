/*
 * Defines a notification action that renders its message template for the triggering sensor and
 * condition and writes the text to a file. It either replaces the file or appends to it.
 * File-system errors become a Failed action result carrying the exception message, while any other
 * exception propagates out of Execute.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Security;

using NHibernate.Mapping.Attributes;

using Cysaren.ExtensionMethods;
using Cysaren.Data;
using Cysaren.DataModel.Attributes;

using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Sensors;
using Cysaren.ServerSentinel.Properties;

namespace Cysaren.ServerSentinel.Actions
{
    [JoinedSubclass(0, ExtendsType = typeof(ActionNotification))]
    [Key(1, Column = "Action_Id")]
    [DataContract]

    [SentinelObject(HelpUrl = "Actions_WriteToFile.html")]
    [TypeCategory(ActionCategory.Notification)]
    public class ActionWriteToFile
        : ActionNotification
    {
        private string _FilePath;
        /// <summary>
        /// True by default, so a new action replaces the file's content on each run.
        /// </summary>
        private bool _OverwriteFile = true;

        [Property( Length = 1024 )]
        [DataMember]
        public virtual string FilePath
        {
            get { return _FilePath; }
            set
            {
                // 1024 matches the mapped column length. A longer path is refused before it is
                // stored, which leaves the previous value in place.
                if ( value.Length > 1024 )
                    throw new ArgumentException(
                        string.Format( CultureInfo.CurrentCulture, 
                                       ActionWriteToFileResources.ErrorMessage_FilePathTooLong,
                                       1024 ),
                        nameof( FilePath ) );
                _FilePath = value;
            }
        }

        [Property]
        [DataMember]
        [TypeConverter( typeof( BooleanToStringConverter ) )]
        public virtual bool OverwriteFile
        {
            get { return _OverwriteFile; }
            set { _OverwriteFile = value; }
        }

        public override Cysaren.DataModel.Actions.ActionResult Execute( Sensor pSensor, Condition pCondition )
        {
            base.Execute( pSensor, pCondition );
            try
            {
                string lMessage = PrepareTemplate( pSensor, pCondition, MessageTemplate, this );
                PerformWriteAction( lMessage );
            }
            catch ( Exception lException )
            {
                // IOException covers a missing directory (DirectoryNotFoundException) and a locked
                // file. These, together with denied access and security errors, become Failed;
                // everything else is rethrown with its stack intact.
                if ( lException is IOException || lException is UnauthorizedAccessException || lException is SecurityException )
                    return Cysaren.DataModel.Actions.ActionResult.Failed( lException.Message );
                
                throw;
            }
            return Cysaren.DataModel.Actions.ActionResult.Successful();
        }

        private void PerformWriteAction( string pMessage )
        {
            // Both calls create the file when it does not exist. Appending adds the text as it is,
            // with no line break inserted between runs.
            if ( _OverwriteFile == false )
                File.AppendAllText( FilePath, pMessage );
            else
                File.WriteAllText( FilePath, pMessage );
        }
    }
}
