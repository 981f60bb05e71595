namespace Cysaren.ServerSentinel.Management.CIMV2
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Management;

    // __NAMESPACE "ROOT\CIMV2"
    [NamespaceAttribute("ROOT\\CIMV2")]
    public class Win32_NTLogEvent : WmiWrapperBase
    {
        /// <summary>
        /// Wraps one event log record; Logfile and RecordNumber together identify it.
        /// </summary>
        public Win32_NTLogEvent(ManagementBaseObject pManagementObject, WmiSession pSession) : base(pManagementObject, pSession)
        {
        }

        public UInt16 Category
        {
            get { return (UInt16)GetValue("Category"); }
        }

        public String CategoryString
        {
            get { return (String)GetValue("CategoryString"); }
        }

        public String ComputerName
        {
            get { return (String)GetValue("ComputerName"); }
        }

        public Byte[] Data
        {
            get { return (Byte[])GetValue("Data"); }
        }

        public UInt16 EventCode
        {
            get { return (UInt16)GetValue("EventCode"); }
        }

        // Specific event identifier of the event log record. May not be 
        // exposed for all events. Presence, interpretation, 
        // and content is determined by the event logging application

        public UInt32 EventIdentifier
        {
            get { return (UInt32)GetValue("EventIdentifier"); }
        }

        // Classification of the event using one of the following integers: 
        // Error = 1, Warning = 2, Information = 3, SuccessAudit = 4 and FailureAudit = 5

        public EventLogEntryType EventType
        {
            get
            {
                // The provider reports EventType as a byte, so unbox to Byte first; a direct cast
                // to an enum or int throws.
                var _value = (Byte)GetValue("EventType");
                switch (_value)
                {
                    case 1:
                        return EventLogEntryType.Error;

                    case 2:
                        return EventLogEntryType.Warning;

                    case 3:
                        return EventLogEntryType.Information;

                    case 4:
                        return EventLogEntryType.SuccessAudit;

                    case 5:
                        return EventLogEntryType.FailureAudit;

                    // Any value outside 1 to 5, including 0, throws instead of being mapped, so
                    // callers enumerating many records should be ready to catch this.
                    default:
                        throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Unrecognized event log entry type, {0}", _value));
                }
            }
        }

        // Strings provided as input when creating the event
        
        public IEnumerable<String> InsertionStrings
        {
            // Events with no insertion strings leave the property null; an empty sequence is returned then.
            get { return new ReadOnlyCollection<String>((String[])GetValue("InsertionStrings") ?? new String[0]); }
        }

        // Event log filename from the registry for this event

        [KeyAttribute]
        public String Logfile
        {
            get { return (String)GetValue("Logfile"); }
        }

        public String Message
        {
            get { return (String)GetValue("Message"); }
        }

        [KeyAttribute]
        public UInt32 RecordNumber
        {
            get { return (UInt32)GetValue("RecordNumber"); }
        }

        // Indicates the event source. The manner in which a source is displayed may be dependent on its type

        public String SourceName
        {
            get { return (String)GetValue("SourceName"); }
        }

        public DateTime TimeGenerated
        {
            get { return (DateTime)GetValue("TimeGenerated"); }
        }

        public DateTime TimeWritten
        {
            get { return (DateTime)GetValue("TimeWritten"); }
        }

        public String Type
        {
            // Text form of the event type; unlike the EventType property, reading it never throws
            // for unmapped values.
            get { return (String)GetValue("Type"); }
        }

        public String User
        {
            get { return (String)GetValue("User"); }
        }
    }
}
