using System;
using System.Security;
using Cysaren.ServerSentinel.Actions;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Sensors;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Container for process arguments used starting process in a specified user
    /// context or using a network credential. It is not serializable because the
    /// Credential object (a holder for network logon credential) is not and 
    /// probably should not be serializable.
    /// </summary>
    public class ProcessStartInfoEx
    {
        public string Filename { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }
        public bool LoadUserProfile { get; set; }
        public bool WaitForExit { get; set; }
        public ServerSentinel.Sensors.Sensor Sensor { get; set; }
        public ServerSentinel.Conditions.Condition Condition { get; set; }
        public ServerSentinel.Actions.Action Action { get; set; }

        /// <summary>
        /// Gets or sets the user account and possibly the domain under
        /// which the process runs. Set to <value>null</value> if the
        /// process does not require impersonation.
        /// </summary>
        /// <value>
        /// The credentials used for impersonation and process launches.
        /// </value>
        public ServerSentinel.Net.Credential Credential { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessStartInfoEx"/> class.
        /// </summary>
        /// <param name="pExecute">The execute.</param>
        public ProcessStartInfoEx(IExecute pExecute)
            : this(pExecute.Filename, pExecute.Arguments, pExecute.WorkingDirectory, pExecute.Credential, pExecute.LoadUserProfile, pExecute.WaitForExit, null, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessStartInfoEx"/> class.
        /// </summary>
        /// <param name="pFilename">The filename.</param>
        /// <param name="pArguments">The arguments.</param>
        /// <param name="pWorkingDirectory">The working directory.</param>
        /// <param name="pCredential">The credential.</param>
        /// <param name="pLoadUserProfile">if set to <c>true</c> [load user profile].</param>
        /// <param name="pWaitForExit">if set to <c>true</c> [wait for exit].</param>
        /// <param name="pSensor">The sensor.</param>
        /// <param name="pCondition">The condition.</param>
        /// <param name="pAction">The action.</param>
        public ProcessStartInfoEx(string pFilename, string pArguments, string pWorkingDirectory, Credential pCredential, bool pLoadUserProfile, bool pWaitForExit, ServerSentinel.Sensors.Sensor pSensor, ServerSentinel.Conditions.Condition pCondition, ServerSentinel.Actions.Action pAction)
        {
            Filename = pFilename;
            Arguments = pArguments;
            // Surrounding quotes are removed so the directory can be passed straight to process
            // start and to WMI. A null value stays null.
            WorkingDirectory = pWorkingDirectory == null ? null : pWorkingDirectory.Trim('"');
            Sensor = pSensor;
            Credential = pCredential;
            LoadUserProfile = pLoadUserProfile;
            WaitForExit = pWaitForExit;
            Condition = pCondition;
            Action = pAction;
        }

        /// <summary>
        /// A shortcut for a plain local launch: no credential or profile, empty working directory,
        /// and the call waits for the process to exit.
        /// </summary>
        public ProcessStartInfoEx(string pFilename, string pArguments)
            : this(pFilename, pArguments, string.Empty, null, false, true, null, null, null)
        {
        }
    }
}
