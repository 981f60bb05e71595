/*
 * Defines an action that opens a TCP connection to a configured host and port and sends a
 * newline-separated command script line by line. When asked, it also collects whatever the server
 * writes back into Result. Execute and PerformSimpleTCPCommandsWithResult both drive
 * PerformTCPActions, which clears and refills the shared Result list on each run. Delay is both
 * the socket read timeout and the pause after each command, so a read loop ends once the server
 * has been silent for Delay milliseconds. Script lines that start with the delay marker also sleep
 * for the number after the '|'.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;

using NHibernate.Mapping.Attributes;

using Cysaren.ExtensionMethods;
using Jam.Utils;
using Jam.Diagnostics.Logging;
using Cysaren.Data;
using Cysaren.DataModel.Attributes;
using Jam.Text;
using Jam.Validation;
using Jam.Validation;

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

    [SentinelObject( HelpUrl = "Actions_Tcp.html" )]
    [TypeCategory( ActionCategory.Network )]

    public class ActionTCP
        : ActionNotification, Cysaren.DataModel.Interfaces.IRespond
    {
        private static readonly ILog _Logger = LogManager.GetLogger( typeof( ActionTCP ) );
        private const string _TcpActionHostKey = "TcpActionHost";
        /// <summary>
        /// Default target until Host is set; the setter truncates any new value to 1024 characters.
        /// </summary>
        private string _TcpActionHost = "Google.com";
        private const string _TcpActionPortKey = "TcpActionPort";
        private int _TcpActionPort = 80;
        /// <summary>
        /// Marker for a script line that only sleeps; it must keep the trailing '|' that
        /// PerformTCPActions splits on.
        /// </summary>
        private const string _DelayKeyword = "Perform delay for|";
        /// <summary>
        /// In milliseconds; 250 is the starting value of Delay, which serves as both read timeout
        /// and per-command pause.
        /// </summary>
        private const int _DefaultReadDelay = 250;
        private int _Delay = _DefaultReadDelay;

        private string _Commands;
        private bool _WaitForInput;

        /// <summary>
        /// A single list reused by every run. PerformTCPActions clears it first, so it only ever
        /// holds the output of the latest run.
        /// </summary>
        private readonly StringCollectionEx _Result = new StringCollectionEx();

        public override string ExecuteDescription
        {
            // Fills the resource text with host, port and the command script, with the script
            // placed on a line of its own.
            get { return ActionTCPResources.String_ExecuteDescription.FormatString( _TcpActionHost, _TcpActionPort, Environment.NewLine + _Commands ); }
        }

        [Property]
        [DataMember]
        public virtual string Host
        {
            get { return _TcpActionHost; }
            set
            {
                _TcpActionHost = value.Truncate(1024);
                OnPropertyChanged( nameof( Host ) );
            }
        }

        /// <summary>
        /// Always true, so serializers and designers that honour the ShouldSerialize convention
        /// write Host even when it holds its default.
        /// </summary>
        public virtual bool ShouldSerializeHost()
        {
            return true;
        }

        [Property]
        [DataMember]
        public virtual int Port
        {
            get { return _TcpActionPort; }
            set
            {
                _TcpActionPort = value;
                OnPropertyChanged( nameof( Port ) );
            }
        }

        public virtual bool ShouldSerializePort()
        {
            return true;
        }

        [Property( Length = 2048 )]
        [DataMember]
        public virtual string Commands
        {
            get { return _Commands; }
            set
            {
                // Truncated to 2048 characters to match the mapped column length; unlike Host,
                // this setter raises no change notification.
                _Commands = value.Truncate(2048);
            }
        }

        [Property]
        [DataMember]
        public virtual int Delay
        {
            get { return _Delay; }
            set
            {
                _Delay = value;
            }
        }

        [Property]
        [DataMember]
        [TypeConverter( typeof( BooleanToStringConverter ) )]
        public virtual bool WaitForInput
        {
            get { return _WaitForInput; }
            set
            {
                _WaitForInput = value;
            }
        }

        [XmlIgnore]
        [Browsable( false )]
        public virtual StringCollectionEx StringList
        {
            // Splits on new lines only, so a marker line comes back whole, as "Perform delay for|1000".
            get { return new StringCollectionEx( _Commands, new[] { Environment.NewLine }, StringSplitOptions.None ); }
        }

        /// <summary>
        /// Builds a script line that PerformTCPActions treats as a pause, e.g. 1000 gives "Perform
        /// delay for|1000".
        /// </summary>
        public virtual string PerformDelay( int pDelay )
        {
            return _DelayKeyword + pDelay;
        }

        private void PerformTCPActions(StringCollectionEx pCommandsStringList, bool pReturnResult)
        {
            // The TcpClient constructor connects at once, so an unreachable host throws here
            // before Result is touched. Disposing the client at the end also closes the stream.
            using ( var lConnection = new TcpClient( Host, Port ) )
            {
                NetworkStream lNetworkStream = lConnection.GetStream();
                StreamWriter lStreamWrite = new StreamWriter( lNetworkStream );
                StreamReader lStreamRead = new StreamReader( lNetworkStream );

                // With this timeout, a ReadLine that waits longer than Delay ms throws
                // IOException. The read loops below rely on that to stop, because a live
                // connection returns null only once the server closes it.
                lNetworkStream.ReadTimeout = Delay;

                Result.Clear();
                // Result[0] always holds this header, so server lines start at index 1.
                Result.Add( Properties.Resources.ActionTCP_PerformTCPActions_Log__ );

                string lLineRead = string.Empty;

                // Reading before any command is sent picks up a greeting that the server writes on
                // connect.
                if ( pReturnResult )
                {
                    try
                    {
                        while ( ( lLineRead = lStreamRead.ReadLine() ) != null )
                            Result.Add( lLineRead );
                        _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Result:{2}", Host, Port, lLineRead );
                    }
                    catch ( IOException lException )
                    {
                        _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Error:{2}", Host, Port, lException );
                    }
                }

                foreach ( string lCommandLine in pCommandsStringList )
                    if ( lCommandLine != null )
                    {
                        //commands may contain "simple" built-in delay scripts. these only
                        //sleep as many ms as they contain - Perform delay for|1000
                        

                        if ( lCommandLine.StartsWith( _DelayKeyword, StringComparison.OrdinalIgnoreCase ) )
                        {
                            // Index 1 is the text after the first '|'. "Perform delay for|1000"
                            // gives "1000", while "Perform delay for|" gives an empty string that
                            // fails to parse, so no sleep happens. NumberStyles.Any also accepts
                            // group separators, so "1,000" under an en-US culture sleeps 1000 ms.
                            var lDelay = lCommandLine.Split( '|' )[1];
                            int lDelayInMS;

                            if ( int.TryParse( lDelay, NumberStyles.Any, CultureInfo.CurrentCulture, out lDelayInMS ) )
                                Thread.Sleep( lDelayInMS );
                        }

                        

                        lStreamWrite.WriteLine( lCommandLine );
                        // Flush pushes the buffered line onto the socket, so the server sees the
                        // command before the reads below start timing out.
                        lStreamWrite.Flush();

                        if ( pReturnResult )
                        {
                            // Gives the server Delay ms to answer, then reads until a read times
                            // out.
                            Thread.Sleep( Delay );
                            try
                            {
                                while ( ( lLineRead = lStreamRead.ReadLine() ) != null )
                                    Result.Add( lLineRead );
                                _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Result:{2}", Host, Port, lLineRead );
                            }
                            catch ( IOException lException )
                            {
                                _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Error:{2}", Host, Port, lException );
                            }
                        }
                        else
                        {
                            // Without reading, the same pause still spaces the commands apart.
                            Thread.Sleep( Delay );
                        }

                    }

                // A last pause and read gather output that arrives after the final command.
                if ( pReturnResult )
                {
                    Thread.Sleep( Delay );
                    try
                    {
                        while ( ( lLineRead = lStreamRead.ReadLine() ) != null )
                            Result.Add( lLineRead );
                        _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Result:{2}", Host, Port, lLineRead );
                    }
                    catch ( IOException lException )
                    {
                        _Logger.DebugFormat( "PerformTCPActions/{0}:{1}/Error:{2}", Host, Port, lException );
                    }
                }
            }
        }

        /// <summary>
        /// Runs the commands with reading on and returns the second space-separated word of
        /// Result[3]; empty when fewer than four lines came back or that line has no second word.
        /// </summary>
        public virtual string PerformSimpleTCPCommandsWithResult( StringCollectionEx pCommandList )
        {
            string lResult = null;

            // Reading is forced on here regardless of WaitForInput.
            PerformTCPActions( pCommandList, true );

            // Index 3 is the third line from the server, since Result[0] holds the header; e.g. a
            // line "+OK 42 bytes" yields "42".
            if ( Result != null && Result.Count > 3 )
            {
                lResult = Result[3];
                // A line without a space has no second word, so the result is empty.
                lResult = lResult.Contains( " " ) ? lResult.Split( ' ' )[1] : string.Empty;
                return lResult;
            }
            return string.Empty;
        }

        public override Cysaren.DataModel.Actions.ActionResult Execute( Sensor pSensor, Condition pActionCondition )
        {
            // Reading follows WaitForInput; when it is false, Result keeps only the header.
            // Connection errors are not caught here, so they leave Execute as exceptions rather
            // than as a Failed result.
            PerformTCPActions( StringList, WaitForInput );
            return Cysaren.DataModel.Actions.ActionResult.Successful();
        }

        public virtual StringCollectionEx Result
        {
            get { return _Result; }
        }

        /// <summary>
        /// Always true, so Result is serialized along with the settings.
        /// </summary>
        public virtual bool ShouldSerializeResult()
        {
            return true;
        }
    }
}
