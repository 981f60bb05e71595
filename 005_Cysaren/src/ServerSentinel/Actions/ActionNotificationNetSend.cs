/*
 * Sends a text message to a semicolon-separated list of Windows computers through the
 * NetMessageBufferSend API as a notification action. The Computers property holds the raw list,
 * and ComputerArray splits it for both validation and sending. SettingsInvalid resolves each name
 * through DNS and records failures in a dictionary that SettingsHints then formats, so the hints
 * reflect only the most recent read of SettingsInvalid. Execute builds the message from the
 * template and sends it to each host in turn, throwing on the first non-zero result.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Cysaren.DataModel;
using Cysaren.DataModel.Actions;
using Cysaren.DataModel.Attributes;
using Cysaren.DataModel.Interfaces;
using Cysaren.DataModel.Service;
using Cysaren.ExtensionMethods;
using Cysaren.ServerSentinel.Attributes;
using Cysaren.ServerSentinel.Conditions;
using Cysaren.ServerSentinel.Group;
using Cysaren.DataModel.Sensors;
using Jam.Net;
using Cysaren.ServerSentinel.Sensors;
using NHibernate.Mapping.Attributes;
using System.Net;
using System.Globalization;
using Cysaren.ServerSentinel.Properties;
using ConditionsResources = Cysaren.ServerSentinel.Properties.ConditionResources;

namespace Cysaren.ServerSentinel.Actions
{
    // Resources in this namespace is the Properties.Resources class, not the namespace Cysaren.ServerSentinel.Resources.
    using Resources = Cysaren.ServerSentinel.Properties.Resources;

    [Serializable]
    [SentinelObjectAttribute(
        HelpUrl = "Actions_WindowsNotification.html",
        AvailableUntilWindowsVersion = "6.0.0.0")]
    [JoinedSubclass(ExtendsType = typeof(ActionNotification))]
    [TypeCategory(ActionCategory.Notification)]
    [Key(1, Column = "NotificationAction_Id")]
    public class ActionNotificationNetSend : ActionNotification , IProvideInitialSetup
    {
        #region Constants

        /// <summary>
        /// Written through the Computers setter by SetupInitialValues, so it may be stored as the
        /// machine name when Network.IsLocalHost accepts it.
        /// </summary>
        private const string LOCAL_HOST = "localhost";
        private const string COMPUTERS_PROPERTY_NAME = "Computers";

        #endregion

        #region Private Data

        private string _Computers;

        /// <summary>
        /// Maps a computer name to the exception message from its failed DNS lookup; filled by
        /// SettingsInvalid and read by SettingsHints.
        /// </summary>
        private readonly Dictionary<string, string> _ValidationMessages = new Dictionary<string, string>();

        private static readonly Jam.Diagnostics.Logging.ILog _log = Jam.Diagnostics.Logging.LogManager.GetLogger(typeof(ActionNotificationEmail));
        /// <summary>
        /// Split is called without options, so empty entries survive: "a;;b" gives "a", "", "b",
        /// and "a;" gives "a", "".
        /// </summary>
        private static readonly char[] _ComputerSplitArray = new char[] { ';' };

        #endregion Private Data

        #region IProperties

        /// <summary>
        /// The name of the recipients of the text message 
        /// </summary>
        [Category("3 ActionNotificationNetSend")]
        [Property(Length = 1024)]
        public virtual string Computers
        {
            get { return _Computers; }
            set
            {
                // When Network.IsLocalHost accepts the value, the local machine's name is stored
                // instead of the value itself.
                var isCloaked = Network.IsLocalHost(value);

                if (isCloaked)
                    _Computers = Environment.MachineName;
                else
                    _Computers = value.Truncate(1024);

                this.OnPropertyChanged(COMPUTERS_PROPERTY_NAME);
            }
        }

        #endregion

        #region IHasExecuteDescription

        /// <summary>
        /// Gets a description of what the action is supposed to do
        /// </summary>
        public override string ExecuteDescription
        {
            get
            {
                // Uses the stored _Computers string, so the description shows the list as entered,
                // separators included.
                return Resources.ActionNotificationNetSend_ActionDescription.FormatString(base.MessageTemplate, _Computers);
            }
        }

        #endregion

        #region SettingsValidation

        public override SettingsStatus SettingsInvalid
        {
            get
            {
                string[] computerNames = null;
                SettingsStatus status = SettingsStatus.Valid;

                // Clearing first keeps failures from an earlier validation from showing up in
                // SettingsHints after the names are corrected.
                if (_ValidationMessages.Count > 0)
                    _ValidationMessages.Clear();

                computerNames = this.ComputerArray;
                var i = 0;
                while (i < computerNames.Length)
                {
                    var computerName = computerNames[i];

                    try
                    {
                        // The lookup serves only as a check: any exception marks the name as
                        // unresolvable.
                        var mac = Dns.GetHostEntry(computerName);

                    }
                    catch (Exception exception)
                    {

                        // A name listed twice keeps only its first message, though each failure
                        // still sets the status to Invalid.
                        if (!this._ValidationMessages.ContainsKey(computerName))
                            _ValidationMessages.Add(computerName,exception.Message);

                        status = SettingsStatus.Invalid;
                    }

                    i++;
                }


                return status;
            }
        }


        /// <summary>
        /// Get the invalid setting hints.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override System.Collections.Generic.IEnumerable<string> SettingsHints
        {
            get
            {
                // Empty when SettingsInvalid has not been read yet or when every name resolved.
                var hints = new string[_ValidationMessages.Count];

                int indx = 0;

                foreach (KeyValuePair<string, string> pair in _ValidationMessages)
                     hints[indx++] = string.Format(CultureInfo.CurrentCulture,
                         ConditionsResources.RecipientValidationCondition_UnknownRecipient, 
                         pair.Key, 
                         pair.Value);

                 return hints;
            }
        }

        #endregion SettingsValidation

        [Browsable(false)]
        public virtual string[] ComputerArray
        {
            get
            {
                // A null list yields an empty array, so validation reports Valid and Execute sends
                // nothing.
                if (this.Computers != null)
                    return this.Computers.Split(_ComputerSplitArray);

                return new string[] {};
            }
        }

        #region IProvideInitialSetup members

        public override void SetupInitialValues()
        {
            // Goes through the setter rather than the field, so the local-host replacement and the
            // change notification both apply.
            Computers = LOCAL_HOST;
        }

        #endregion

        #region Operations

        public override ActionResult Execute(Sensor pSensor, Condition pCondition)
        {
            base.Execute(pSensor, pCondition);

            var messageToSend = PrepareTemplate(pSensor, pCondition, this.MessageTemplate, this);

            _log.InfoFormat("ActionNotificationNetSend for {0} with Id of {1} executing", this.Name, this.Id);

            // The local host name serves as both the server that sends the message and the sender
            // name shown to recipients.
            var computer = System.Net.Dns.GetHostName();

            // The prefix is added before the length is computed, so the byte count passed to the
            // API includes it.
            if (!WatchConfig.IsService)
                messageToSend = "3 " + messageToSend;

            // Loop through all computers; we won't take 'Not recognized' as an error.
            foreach (string host in this.ComputerArray)
            {
                // Call Windows API to send Message
                var res = MsgSendMessage(computer, host, computer, messageToSend, messageToSend.Length * Marshal.SystemDefaultCharSize);
                // A non-zero result is a Win32 error code; throwing stops the loop, so hosts
                // earlier in the list have already received the message.
                if (res != 0)
                    throw new Win32Exception(res);
            }

            // Reached only after every host in the list returned 0, or when the list is empty.
            return ActionResult.Successful();
        }


        #endregion

        #region Win32 API Methods

        /// <summary>
        /// MessageLen is in bytes, not characters: the caller multiplies by
        /// Marshal.SystemDefaultCharSize, so a 5-character message with a 2-byte char size is
        /// passed as 10.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetMessageBufferSend", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int MsgSendMessage ([MarshalAs(UnmanagedType.LPWStr)] string ServerName,
            [MarshalAs(UnmanagedType.LPWStr)] string MsgName,
            [MarshalAs(UnmanagedType.LPWStr)] string FromName,
            [MarshalAs(UnmanagedType.LPWStr)] string Message,
            int MessageLen);

        #endregion
    }
}
