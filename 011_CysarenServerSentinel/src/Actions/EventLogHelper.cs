/*
 * Opens or creates a Windows event log source on the local or a remote machine and writes entries
 * to it. The WindowsEventLog getter creates the log on first use, so callers can call WriteEntry
 * without any setup. Creation falls back to a fixed log name when the requested one cannot be
 * created. On a remote IOException it tries to start the remote registry service once and retry.
 * WriteEntry gets a fixed event ID from the source name and retries with a shorter message when
 * the first write fails.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.ServiceProcess;
using Jam.Utils;

namespace Cysaren.ServerSentinel.Actions
{
    public class EventLogHelper
    {
        #region Constants

        /// <summary>
        /// Fallback log name, also used as the source name, when creating a log under the requested
        /// name throws ArgumentException.
        /// </summary>
        const string EVENTLOG_NAME = "SerSen";
        const string EVENTLOG_SOURCE = "ServerSentinel";
        const string REMOTE_REGISTRY_NAME = "RemoteRegistry";
        const string DEFAULT_EVENTLOG_MACHINENAME = ".";

        #endregion

        #region Private members

        /// <summary>
        /// Null until the first read of WindowsEventLog or an explicit CreateWindowsEventLog call;
        /// after that it is shared by every write.
        /// </summary>
        EventLog eventLog;

        #endregion

        #region Public methods

        public EventLog WindowsEventLog
        {
            get
            {
                // Lazy creation always uses the default source on the local machine. Writing to a
                // remote machine needs an explicit CreateWindowsEventLog call first.
                if (this.eventLog == null)
                    this.CreateWindowsEventLog(EventLogHelper.EVENTLOG_SOURCE);
                return this.eventLog;
            }
            set { this.eventLog = value; }
        }

        public void CreateWindowsEventLog(string pName)
        {
            this.CreateWindowsEventLog(pName, EventLogHelper.DEFAULT_EVENTLOG_MACHINENAME);
        }

        /// <summary>
        /// Sets eventLog through the property setter. A new source gets its own log of the same
        /// name plus the size and overflow settings. An existing source is opened as it stands.
        /// </summary>
        public void CreateWindowsEventLog(string pName, string pMachineName)
        {
            try
            {
                // When the source already exists, the else branch opens it with an empty log name,
                // so writes go to whichever log that source is registered to.
                if (EventLog.SourceExists(pName, pMachineName) == false)
                {
                    try
                    {
                        EventSourceCreationData eventData = new EventSourceCreationData(pName, pName);
                        eventData.MachineName = pMachineName;
                        EventLog.CreateEventSource(eventData);
                        this.WindowsEventLog = new EventLog(pName, pMachineName);
                        this.WindowsEventLog.Source = pName;
                    }
                    catch (ArgumentException)
                    {
                        // Falls back to the fixed log, reusing it when it already exists on the
                        // target machine and creating it otherwise.
                        if (EventLog.Exists(EVENTLOG_NAME, pMachineName) == true)
                        {
                            this.WindowsEventLog = new EventLog(EVENTLOG_NAME, pMachineName);
                            this.WindowsEventLog.Source = EVENTLOG_NAME;
                        }
                        else
                        {
                            EventSourceCreationData eventData = new EventSourceCreationData(EVENTLOG_NAME, EVENTLOG_NAME);
                            eventData.MachineName = pMachineName;
                            EventLog.CreateEventSource(eventData);
                            this.WindowsEventLog = new EventLog(EVENTLOG_NAME, pMachineName);
                            this.WindowsEventLog.Source = EVENTLOG_NAME;
                        }
                    }
                    // These limits, 20480 KB (20 MB) with overwrite as needed, are applied only on
                    // the path where a source was just created, not when opening an existing one.
                    this.WindowsEventLog.MaximumKilobytes = 20480;
                    this.WindowsEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 3);
                }
                else
                    this.WindowsEventLog = new EventLog(string.Empty, pMachineName)
                    {
                        Source = pName
                    };
            }
            catch (IOException pEx)
            {
                // An IOException on the local machine is wrapped directly. For a remote machine it
                // is treated as the remote registry service being unavailable.
                if (!pMachineName.Equals(EventLogHelper.DEFAULT_EVENTLOG_MACHINENAME))
                {
                    try
                    {
                        using (ServiceController ctrl = new ServiceController(EventLogHelper.REMOTE_REGISTRY_NAME, pMachineName))
                        {
                            // The service is started only if it is neither running nor starting.
                            // If it already is, the IOException has another cause and is wrapped
                            // as an error.
                            if ((ctrl.Status != ServiceControllerStatus.Running) && (ctrl.Status != ServiceControllerStatus.StartPending))
                            {
                                ctrl.Start();
                                // Waits at most 10000 ms (10 seconds) for the service to reach
                                // Running.
                                TimeSpan timeOut = TimeSpan.FromMilliseconds(10000);
                                ctrl.WaitForStatus(ServiceControllerStatus.Running, timeOut);
                                // Retries once the service is running. If the retry raises
                                // IOException again, the service now counts as running, so the
                                // call throws instead of recursing further.
                                this.CreateWindowsEventLog(pName, pMachineName);
                            }
                            else
                                throw new EventLogException("Could not start RemoteRegistry service", pEx);
                        }
                    }
                    catch (InvalidOperationException pEx2)
                    {
                        throw new EventLogException("Could not start RemoteRegistry service", pEx2);
                    }
                }
                else
                    throw new EventLogException(pEx.Message, pEx);
            }
            catch (SecurityException pEx)
            {
                // Rewraps the security exception with a clearer message and keeps the original as
                // the inner exception.
                throw new SecurityException("Not enough rights to access the eventlog", pEx);
            }
        }
        #endregion

        /// <summary>
        /// Truncates to the first 100 characters. A 250-character message becomes 100 characters,
        /// and a 60-character one is returned unchanged.
        /// </summary>
        private static string CheckLengthOfEventlogMessage(string pMessage)
        {
            if (pMessage.Length < 100)
                return pMessage;
            else
                return pMessage.Substring(0, 100);
        }

        public void WriteEntry(string pMessage, EventLogEntryType pType)
        {
            // Every entry from one source gets the same ID, kept within 0 to 65534. For example, a
            // hash of -70000 gives 70000 % 65535 = 4465.
            int lEventId = Math.Abs(this.WindowsEventLog.Source.GetHashCode()) % 65535;

            try
            {
                // The message text is also attached as the entry's raw binary data.
                this.WindowsEventLog.WriteEntry(pMessage, pType, lEventId, 0, Converting.ObjectToByteArray(pMessage));
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // On a Win32 failure, switches to overwrite-as-needed, keeping the current
                // retention days, and writes once more with a truncated message. The raw data
                // still holds the full message. A second failure propagates to the caller.
                this.WindowsEventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, this.WindowsEventLog.MinimumRetentionDays);
                this.WindowsEventLog.WriteEntry(EventLogHelper.CheckLengthOfEventlogMessage(pMessage), pType, lEventId, 0, Converting.ObjectToByteArray(pMessage));
            }
        }
        #region Constructors

        /// <summary>
        /// Does no work. The log is only opened on the first read of WindowsEventLog.
        /// </summary>
        public EventLogHelper() { }
        #endregion
    }
}
