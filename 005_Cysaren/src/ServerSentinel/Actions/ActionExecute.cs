using System;
using System.ComponentModel;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.Data;
using Cysaren.ExtensionMethods;
using Jam.IO;
using Jam.Net;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Group;
using Cysaren.ServerSentinel.Net;
using Cysaren.ServerSentinel.Properties;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Cysaren.ServerSentinel.Actions
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    /// <summary>
    /// Type that represents a type of action that executes a program
    /// </summary>
    [Serializable]
    [SentinelObjectAttribute(HelpUrl = "Actions_ProcessScriptExecution.html")]
    [JoinedSubclass(ExtendsType = typeof(Action))]
    [TypeCategory(ActionCategory.OperatingSystem)]
    [Key(1, Column = "Action_Id")]
    [DataContract()]
    public class ActionExecute : Action, IProvideInitialSetup, IExecute , IHasCredential
    {
        #region constants

        private const string HOST = "Host";

        #endregion

        #region Private Data

        private bool          _ExecuteInUIContext;
        private string        _Filename;
        private string        _Arguments;
        private Credential    _Credential;
        private Guid?         _CredentialGuid;
        private bool          _LoadUserProfile;
        private string        _WorkingDirectory;
        private bool          _WaitForExit;

        #endregion Private Data

        #region IProperties

        /// <summary>
        /// If set to true executes program in user context
        /// </summary>
        [Property]
        [Browsable(false)]
        [DefaultValue(false)]
        [DataMember]
        public virtual bool ExecuteInUIContext
        {
            get
            {
                return _ExecuteInUIContext;
            }
            set
            {
                _ExecuteInUIContext = value;
            }
        }

        /// <summary>
        /// Name of the file that should be started
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string Filename
        {
            get
            {
                return _Filename;
            }
            set
            {
                // Cut to 255 characters to fit the mapped column length. The same limit applies to
                // Arguments, WorkingDirectory and UncHost.
                this._Filename = value.Truncate(255);
            }
        }


        /// <summary>
        /// The arguments that should be passed to the file to start
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string Arguments
        {
            get
            {
                return _Arguments;
            }
            set
            {
                this._Arguments = value.Truncate(255);
            }
        }
        /// <summary>
        /// The stored credentials that will be used to run the process.
        /// </summary>
        [ManyToOne(Column = "NetworkCredentials", Lazy = Laziness.Proxy,
            ClassType = typeof(Credential))]
        [Visibility(Visibility.None)]
        [XmlIgnore]
        [DataMember]
        public virtual Credential Credential
        {
            get { return _Credential; }
            set 
            { 
                _Credential = value;
                // Keeps CredentialGuid in step with Credential, and clearing the credential also
                // clears the GUID. Credential is XmlIgnore and CredentialGuid is written as the
                // "Credential" element, so XML serialization carries only the GUID.
                this.CredentialGuid = value == null ? (Guid?)null : value.Guid; 
            }
        }
        /// <summary>
        /// GUID for stored credential
        /// </summary>
        [XmlElement("Credential")]
        [Browsable(false)]
        public virtual Guid? CredentialGuid
        {
            get { return _CredentialGuid; }
            set { _CredentialGuid = value; }
        }


        /// <summary>
        /// Gets a description of what the action is supposed to do
        /// </summary>
        public override string ExecuteDescription
        {
            get
            {
                // Uses the local wording when UncHost is the local host and the remote wording
                // otherwise. A space goes before the arguments only when there are some, so
                // "run.cmd" with "/all" reads "run.cmd /all", and with no arguments just
                // "run.cmd".
                return (Network.IsLocalHost(_UncHost))
                    ? Resources.ActionExecute_LocalExecutionDescription.FormatString(_Filename, string.IsNullOrEmpty(_Arguments) ? string.Empty : " " + _Arguments)
                    : Resources.ActionExecute_RemoteExecutionDescription.FormatString(_Filename, string.IsNullOrEmpty(_Arguments) ? string.Empty : " " + _Arguments, _UncHost);
            }
        }

      
        /// <summary>
        /// Loads the user profile associated with the credential used to
        /// impersonate the user.
        /// </summary>
        [Property]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [DefaultValue(false)]
        [DataMember]
        public virtual bool LoadUserProfile
        {
            get { return _LoadUserProfile; }
            set { _LoadUserProfile = value; }
        }
      
       
        /// <summary>
        /// Name of the working directory that should be used while starting the program
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string WorkingDirectory
        {
            get
            {
                return _WorkingDirectory;
            }
            set
            {
                this._WorkingDirectory = value.Truncate(255);
            }
        }

        /// <summary>
        /// If true, waits until the process terminates
        /// </summary>
        [Property]
        [TypeConverter(typeof(BooleanToStringConverter))]
        [DefaultValue(false)]
        [Browsable(false)]
        [DataMember]
        public virtual bool WaitForExit
        {
            get
            {
                return _WaitForExit;
            }
            set
            {
                this._WaitForExit = value;
            }
        }

        /// <summary>
        /// Defaults to the loopback address, so a new action runs locally and its description uses
        /// the local wording until a host is set.
        /// </summary>
        private string _UncHost = "127.0.0.1";

        /// <summary>
        /// UNC host name to run the program on
        /// </summary>
        [Property(Length = 255)]
        [DataMember]
        public virtual string UncHost
        {

            get
            {
                return _UncHost;
            }
            set
            {
                _UncHost = value.Truncate(255);
                // Notifies "UncHostState" rather than "UncHost", so anything bound to the host's
                // derived state is refreshed when the host changes.
                this.OnPropertyChanged("UncHostState");
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Executes the configured program
        /// </summary>
        public override ActionResult Execute(Sensor pSensor, Condition pActionCondition)
        {
            var result = base.Execute(pSensor, pActionCondition);

            // Only an exit code of 0 counts as success. Any other code fails the action with a
            // message naming that code, and the process error output is appended on a new line
            // when it is not empty.
            var executionResult = ExecHelper.ExecuteActionProcess(this, pSensor, pActionCondition);

            if (executionResult.ExitCode == 0)
                return ActionResult.Successful();

            var message = ActionExecuteResources.ErrorMessage_ExitCodeNotEqualZero.FormatString(executionResult.ExitCode);

            if (executionResult.ErrorStream.IsNotNullOrEmpty())
                message = message + Environment.NewLine + executionResult.ErrorStream;

            return ActionResult.Failed(message);

        }

        /// <summary>
        /// Setup default constructor
        /// </summary>
        public ActionExecute()
            : base()
        {
        }


        /// <summary>
        /// Sets up the initial values; nothing needs to be initialized.
        /// </summary>
        public virtual void SetupInitialValues()
        {
        }

        #endregion

        /// <summary>
        /// Force the action object to cast out
        /// </summary>
        [Browsable(false)]
        public virtual Action Action
        {
            // Returns this instance typed as Action.
            get { return this; }
        }
    }
}
